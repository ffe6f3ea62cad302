/*
 * Requests a Firebase registration token, optionally with a device token reset.
 */
namespace DRALADEX.Maui.Services
{
    public interface INotificationRegistrationService
    {
        void GenerateFirebaseRegistrationToken(bool isDeviceTokenResetRequired = false);
    }
}
