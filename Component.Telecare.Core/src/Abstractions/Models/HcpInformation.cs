namespace Component.Telecare.Core.Abstractions.Models;

/// <summary>
/// The hearing-care professional and what they have switched on for the wearer.
/// </summary>
public class HcpInformation
{
    public bool IsTelecareLessonActivated { get; set; }

    public string HcpName { get; set; }

    public string ImageLink { get; set; }

    public string TelecareQualication { get; set; }

    public string PhoneNumber { get; set; }

    public string PracticeAddress { get; set; }

    public string Email { get; set; }

    public string Website { get; set; }

    /// <summary>
    /// The opening slots per English day name.
    /// </summary>
    public Dictionary<string, List<Slot>> OpeningHours { get; set; }
}
