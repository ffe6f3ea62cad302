namespace Component.DigitalAssistant.Utility;

/// <summary>
/// Icon names of the assistant's alerts.
/// </summary>
public static class Icons
{
    public const string AlertIcon = "alert_icon.svg";
}
