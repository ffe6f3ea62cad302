/*
 * Shows the async remote tuning screen: the view model passed to the constructor becomes the
 * binding context, and its fitting session configuration is evaluated each time the page appears.
 */
using Microsoft.Extensions.DependencyInjection;
using Component.Telecare.AsyncRemoteFitting.ViewModels;

namespace Component.Telecare.AsyncRemoteFitting.Maui.Views;

public partial class AsyncRemoteTuningPage : ContentPage
{
    private readonly AsyncRemoteTuningViewModel _asyncRemoteTuningViewModel;

	public AsyncRemoteTuningPage(AsyncRemoteTuningViewModel asyncRemoteTuningViewModel)
    {
        InitializeComponent();

        _asyncRemoteTuningViewModel = asyncRemoteTuningViewModel;

        BindingContext = _asyncRemoteTuningViewModel;
    }

    protected override void OnAppearing()
    {
        // Runs on every appearance, including returns to this page, not only after construction.
        _asyncRemoteTuningViewModel.EvaluateFittingSessionConfiguration();
    }
}
