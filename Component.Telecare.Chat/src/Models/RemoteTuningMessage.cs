namespace Component.Telecare.Chat.Models;

/// <summary>
/// The message sent back when remote tuning settings were applied.
/// </summary>
public class RemoteTuningMessage
{
    public string Message { get; set; }
}
