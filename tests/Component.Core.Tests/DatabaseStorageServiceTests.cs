using Component.Contracts;
using DRALADEX.Maui.Tests;
using RENBEVIA.Foundation.Locator.Basic;
using SQLite;

namespace Component.Core.Tests;

[Collection(nameof(StartedApp))]
public class DatabaseStorageServiceTests(StartedApp app)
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
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var storage = BasicLocator.CurrentBasic.Resolve<IDatabaseStorageService>();
        await storage.CreateTable<Reading>();
        try
        {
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
            await storage.DeleteAllEntries<Reading>();
        }
    }
}
