namespace DRALADEX.Core.Services.Backend;

/// <summary>
/// PushNotificationService of the app.
/// </summary>
public class PushNotificationService
{
}
