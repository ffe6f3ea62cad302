using DRALADEX.Core.ViewModels.Settings.Wellbeing;

namespace DRALADEX.Core.Views.Settings.Wellbeing;

/// <summary>
/// The MeasurementUnitSelectionPage page, bound to its view model.
/// </summary>
public class MeasurementUnitSelectionPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public MeasurementUnitSelectionPage(MeasurementUnitSelectionPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
