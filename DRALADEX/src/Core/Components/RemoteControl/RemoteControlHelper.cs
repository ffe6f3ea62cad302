using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts;
using DRALADEX.Core.Services.Notifications;
using DRALADEX.Navigation.Contracts;
using RENBEVIA.Foundation.Audio.Abstractions.Exception;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Core.Components.RemoteControl;

/// <summary>
/// The app's side of the remote control: the connected hearing aids' platform, tone errors and the
/// debug menu.
/// </summary>
public class RemoteControlHelper(IBleHearingSystemProvider bleHearingSystemProvider, INotificationHelper notificationHelper,
    INavigationService navigationService) : IRemoteControlClientHelper
{
    /// <summary>
    /// The platform of the connected hearing aids' master side; Unknown without a connected system.
    /// </summary>
    public Platform HaPlatform
    {
        get
        {
            var hearingSystem = bleHearingSystemProvider.BleHearingSystem;
            return hearingSystem == null
                ? Platform.Unknown
                : Task.Run(() => hearingSystem.Platform().GetAsync(hearingSystem.MasterSide).AsTask()).GetAwaiter().GetResult();
        }
    }

    /// <inheritdoc />
    public Task DisplayToneStatusErrorAsync(ToneStatusException toneStatusException) =>
        notificationHelper.ShowConfirmDialog(notificationHelper.CreateDialogBuilder().WithMessage(toneStatusException.Message).Build());

    /// <inheritdoc />
    public Task OpenDebugPage() => navigationService.NavigateAsync(DraladexViewPaths.DebugPage);
}
