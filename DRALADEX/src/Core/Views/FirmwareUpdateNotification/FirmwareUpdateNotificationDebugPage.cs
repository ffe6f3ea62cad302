using DRALADEX.Core.FirmwareUpdateNotification.ViewModels;

namespace DRALADEX.Core.Views.FirmwareUpdateNotification;

/// <summary>
/// The FirmwareUpdateNotificationDebugPage page, bound to its view model.
/// </summary>
public class FirmwareUpdateNotificationDebugPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public FirmwareUpdateNotificationDebugPage(FirmwareUpdateNotificationDebugViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
