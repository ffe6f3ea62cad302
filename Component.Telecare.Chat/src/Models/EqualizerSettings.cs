namespace Component.Telecare.Chat.Models;

/// <summary>
/// Four-band equalizer settings for one program slot.
/// </summary>
public class EqualizerSettings
{
    public bool Valid { get; set; }

    public int ProgramSlot { get; set; }

    public int Band1 { get; set; }

    public int Band2 { get; set; }

    public int Band3 { get; set; }

    public int Band4 { get; set; }
}
