namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// Opens addresses in the app the phone has for them.
/// </summary>
public interface ILaunchUrlService
{
    void OpenUri(string uri);
}
