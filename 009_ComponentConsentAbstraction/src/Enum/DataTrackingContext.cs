namespace Component.Consent.Abstraction.Enum;

/// <summary>
/// No explicit values: General is 0 and the default; inserting members shifts later numbers.
/// </summary>
public enum DataTrackingContext
{
    General,
    Telecare,
    DigitalAssistant,
}
