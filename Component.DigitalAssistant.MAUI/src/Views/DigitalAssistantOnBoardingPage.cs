using Component.DigitalAssistant.ViewModel;
using Microsoft.Maui.Controls;

namespace Component.DigitalAssistant.MAUI.Views;

/// <summary>
/// The digital assistant's onboarding page, in the brand's onboarding colours.
/// </summary>
public class DigitalAssistantOnBoardingPage : ContentPage
{
    /// <summary>
    /// Builds the page on its view model.
    /// </summary>
    public DigitalAssistantOnBoardingPage(DigitalAssistantOnBoardingViewModel viewModel)
    {
        BindingContext = viewModel;
        SetBinding(BackgroundColorProperty, new Binding(nameof(DigitalAssistantOnBoardingViewModel.BackgroundColor)));
    }
}
