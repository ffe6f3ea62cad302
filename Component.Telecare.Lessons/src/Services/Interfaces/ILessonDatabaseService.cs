using Component.Telecare.Lessons.Models;

namespace Component.Telecare.Lessons.Services.Interfaces;

/// <summary>
/// The lessons table in the app's database.
/// </summary>
public interface ILessonDatabaseService
{
    Task<IList<LessonEntry>> GetEntries();

    Task ReplaceEntries(IEnumerable<LessonEntry> entries);
}
