using Component.CloudProMobile.CloudProgrammer.Contracts;
using DRALADEX.Core.Models;
using DRALADEX.Core.Services.Backend;
using RENBEVIA.Foundation.TaskExtension;
using VideoCall.Core.Models;

namespace DRALADEX.Core.Services.RemoteFitting;

/// <summary>
/// Direct remote fitting from the professional's push: the trigger hub that a remote fitting push
/// names is handed to the remote fitting service, which starts the session on the professional's request.
/// </summary>
public class DirectRemoteFittingService
{
    private readonly IRemoteFittingService _remoteFittingService;

    /// <summary>
    /// Listens for the pushes the app receives from its creation on.
    /// </summary>
    public DirectRemoteFittingService(IPushNotificationService pushNotificationService, IRemoteFittingService remoteFittingService)
    {
        _remoteFittingService = remoteFittingService;
        pushNotificationService.PushNotificationReceived += OnPushNotificationReceived;
    }

    private void OnPushNotificationReceived(object sender, PushNotificationData pushNotificationData)
    {
        if (pushNotificationData.Type == PushNotificationType.RemoteFitting)
        {
            _remoteFittingService.RegisterRemoteFittingTrigger(pushNotificationData.Payload).AsFireAndForget();
        }
    }
}
