using Component.Core.Services;
using SQLite;

namespace Component.Core.Tests;

public class DatabaseStorageServiceTests
{
    public class Reading
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Side { get; set; }
        public int Level { get; set; }
    }

    [Fact]
    public async Task Entries_AreCreatedSavedReadFilteredCountedAndDeleted()
    {
        var path = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.db3");
        var connection = new SQLiteAsyncConnection(path);
        try
        {
            var storage = new DatabaseStorageService(connection);
            await storage.CreateTable<Reading>();
            await storage.SaveEntry(new Reading { Id = 1, Side = "Left", Level = 3 });
            await storage.SaveEntry(new Reading { Id = 2, Side = "Right", Level = 5 });
            await storage.SaveEntry(new Reading { Id = 1, Side = "Left", Level = 4 });

            Assert.Equal(2, await storage.GetNumberOfEntries<Reading>());
            Assert.Equal(4, (await storage.GetEntry<Reading>(r => r.Side == "Left")).Level);
            Assert.Null(await storage.GetEntry<Reading>(r => r.Level > 10));
            Assert.Equal(1, await storage.DeleteEntries<Reading>(r => r.Side == "Right"));
            Assert.Equal(new[] { 1 }, (await storage.GetEntries<Reading>()).Select(r => r.Id));
            Assert.Equal(1, await storage.DeleteAllEntries<Reading>());
            Assert.Equal(0, await storage.GetNumberOfEntries<Reading>());
        }
        finally
        {
            await connection.CloseAsync();
            File.Delete(path);
        }
    }
}
