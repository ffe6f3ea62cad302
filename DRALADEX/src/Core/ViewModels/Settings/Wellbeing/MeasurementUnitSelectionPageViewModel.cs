using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Settings.Wellbeing;

/// <summary>
/// View model of the MeasurementUnitSelectionPage page.
/// </summary>
public class MeasurementUnitSelectionPageViewModel : PropertyChangedHandlerBase
{
}
