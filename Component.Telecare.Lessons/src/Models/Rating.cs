namespace Component.Telecare.Lessons.Models;

/// <summary>
/// How the wearer rated a lesson's sound.
/// </summary>
public enum Rating
{
    ThumbsUp,
    ThumbsDown
}
