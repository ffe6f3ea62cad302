namespace Component.Telecare.Chat.Models;

/// <summary>
/// The extra data of a remote tuning message: the program slot and the settings to apply.
/// </summary>
public class ChatPayload
{
    public int ProgramSlot { get; set; }

    public string Setting_uuid { get; set; }
}
