using SQLite;

namespace Component.Telecare.Lessons.Models;

/// <summary>
/// A stored lesson: its id and the lesson as JSON.
/// </summary>
public class LessonEntry
{
    [PrimaryKey]
    public int LessonId { get; set; }

    public string Json { get; set; }
}
