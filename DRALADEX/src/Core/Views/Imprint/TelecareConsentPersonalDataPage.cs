using DRALADEX.Core.ViewModels.Imprint;

namespace DRALADEX.Core.Views.Imprint;

/// <summary>
/// The TelecareConsentPersonalDataPage page, bound to its view model.
/// </summary>
public class TelecareConsentPersonalDataPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public TelecareConsentPersonalDataPage(TelecareConsentPersonalDataViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
