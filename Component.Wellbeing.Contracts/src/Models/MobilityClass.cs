namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// Mobility classes as the hearing aid numbers them.
/// </summary>
public enum MobilityClass
{
    Motionless = 1,
    Relaxing = 2,
    LessActive = 3,
    MoreActive = 4,
    Sports = 5,
    StrenuousSports = 6
}
