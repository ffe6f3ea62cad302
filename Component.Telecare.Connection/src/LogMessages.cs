namespace Component.Telecare.Connection;

/// <summary>
/// Prefixes of the connection flow's log entries.
/// </summary>
public static class LogMessages
{
    public static readonly string TelecareConnectionFlowTrace = "Telecare Connection Flow:";

    public static readonly string TelecareConnectionFlowViaCode = "Telecare Connection Flow ViaCode:";
}
