namespace Component.Telecare.Lessons.Models;

/// <summary>
/// A lesson category with the texts of its group header.
/// </summary>
public class Category
{
    public GroupType CategoryName { get; set; }

    public string Title { get; set; }

    public string Description { get; set; }

    public string SubDescription { get; set; }
}
