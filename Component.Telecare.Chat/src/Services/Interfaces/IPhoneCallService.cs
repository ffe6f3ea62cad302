namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// Starts a phone call; the app implements it per platform.
/// </summary>
public interface IPhoneCallService
{
    void LaunchDialer(string phoneNumber);
}
