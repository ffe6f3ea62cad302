namespace Component.Telecare.Lessons.Models;

/// <summary>
/// The raw product data read from one hearing aid.
/// </summary>
public class HearingProductDataRaw
{
    public string SerialNumber { get; set; }
}
