/*
 * Gives the route strings for the lessons pages, all under the same prefix; each property returns
 * a constant literal, so navigation depends on the exact text.
 */
namespace Component.Telecare.Lessons;

public static class NavigationPaths
{
    public static string HearingLessons => "/telecare.lessons/hearinglessons";
    
    public static string LessonDetails => "/telecare.lessons/lessondetails";
    
    public static string RatingSuccess => "/telecare.lessons/ratingsuccess";
    
    public static string RatingAnswers => "/telecare.lessons/ratinganswers";
}
