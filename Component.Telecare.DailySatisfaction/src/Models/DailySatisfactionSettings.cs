using SQLite;

namespace Component.Telecare.DailySatisfaction.Models;

/// <summary>
/// The locally stored daily satisfaction state: one row.
/// </summary>
public class DailySatisfactionSettings
{
    [PrimaryKey]
    public int Id { get; set; }

    public Rating Rating { get; set; }
}
