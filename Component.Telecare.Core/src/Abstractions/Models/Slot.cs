namespace Component.Telecare.Core.Abstractions.Models;

/// <summary>
/// One opening period of a day, as "HH:mm:ss" texts.
/// </summary>
public class Slot
{
    public string Opening { get; set; }

    public string Closing { get; set; }
}
