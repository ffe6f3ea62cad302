namespace Component.Telecare.Lessons.Models;

/// <summary>
/// The rating of one lesson, as posted to the backend.
/// </summary>
public class HearingLessonRating
{
    public int LessonId { get; set; }

    public Rating Rating { get; set; }
}
