using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.AudioStreamUsage;

/// <summary>
/// View model of the AudioStreamUsage page.
/// </summary>
public class AudioStreamUsageViewModel : PropertyChangedHandlerBase
{
}
