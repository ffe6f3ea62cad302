namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// The phone's time settings; the app implements it per platform.
/// </summary>
public interface IDateTimeHelper
{
    /// <summary>
    /// Whether the phone shows times in 24-hour format.
    /// </summary>
    bool IsTimeTwentyFourHourFormat();
}
