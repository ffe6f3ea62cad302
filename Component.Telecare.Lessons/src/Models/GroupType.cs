namespace Component.Telecare.Lessons.Models;

/// <summary>
/// The lesson categories, one tab each.
/// </summary>
public enum GroupType
{
    Group,
    OneToOne,
    Surroundings,
    Lifestyle
}
