using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.AudioStreamUsage;

/// <summary>
/// View model of the ActivateStreamingInformation page.
/// </summary>
public class ActivateStreamingInformationViewModel : PropertyChangedHandlerBase
{
}
