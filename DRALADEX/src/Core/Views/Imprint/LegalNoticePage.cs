using DRALADEX.Core.ViewModels.Imprint;

namespace DRALADEX.Core.Views.Imprint;

/// <summary>
/// The LegalNoticePage page, bound to its view model.
/// </summary>
public class LegalNoticePage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public LegalNoticePage(LegalNoticePageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
