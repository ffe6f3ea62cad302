namespace Component.Telecare.Lessons.Models;

/// <summary>
/// One hearing lesson and whether the wearer has rated it.
/// </summary>
public class HearingLessonDetail
{
    public int LessonId { get; set; }

    public bool IsRated { get; set; }

    public Category LessonCategory { get; set; }

    public string Title { get; set; }

    public string Heading { get; set; }

    public string Description { get; set; }

    public string HowTo { get; set; }
}
