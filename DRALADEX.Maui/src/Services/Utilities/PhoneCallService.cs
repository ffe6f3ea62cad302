using Android.Content;
using Component.Telecare.Chat.Services.Interfaces;

namespace DRALADEX.Maui.Services.Utilities;

/// <summary>
/// Dialer launching is handled elsewhere on this platform.
/// </summary>
public class PhoneCallService : IPhoneCallService
{
    public void LaunchDialer(string phoneNumber)
    {
        //Not Used. Only For iOS
    }
}
