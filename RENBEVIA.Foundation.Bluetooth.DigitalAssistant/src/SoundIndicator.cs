namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant;

/// <summary>
/// Sound indicator.
/// </summary>
public enum SoundIndicator : byte
{
    /// <summary>
    /// Beep.
    /// </summary>
    Beep,

    /// <summary>
    /// No beep.
    /// </summary>
    NoBeep
}
