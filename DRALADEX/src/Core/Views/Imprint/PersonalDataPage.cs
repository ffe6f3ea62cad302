using DRALADEX.Core.ViewModels.Imprint;

namespace DRALADEX.Core.Views.Imprint;

/// <summary>
/// The PersonalDataPage page, bound to its view model.
/// </summary>
public class PersonalDataPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public PersonalDataPage(PersonalDataPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
