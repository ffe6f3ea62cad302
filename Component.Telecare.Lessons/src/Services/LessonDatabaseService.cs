using Component.Contracts;
using Component.Telecare.Lessons.Models;
using Component.Telecare.Lessons.Services.Interfaces;

namespace Component.Telecare.Lessons.Services;

/// <summary>
/// Keeps the lesson rows in the app's database.
/// </summary>
public class LessonDatabaseService(IDatabaseStorageService databaseStorageService) : ILessonDatabaseService
{
    public async Task<IList<LessonEntry>> GetEntries()
    {
        await databaseStorageService.CreateTable<LessonEntry>();
        return (await databaseStorageService.GetEntries<LessonEntry>()).ToList();
    }

    /// <summary>
    /// The stored rows become exactly the given ones.
    /// </summary>
    public async Task ReplaceEntries(IEnumerable<LessonEntry> entries)
    {
        await databaseStorageService.CreateTable<LessonEntry>();
        await databaseStorageService.DeleteAllEntries<LessonEntry>();
        foreach (var entry in entries)
        {
            await databaseStorageService.SaveEntry(entry);
        }
    }
}
