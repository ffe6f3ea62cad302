using Component.Contracts;
using Component.Contracts.Models;
using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Home;

/// <summary>
/// View model of the home page: hands the page's navigation on to the remote control it hosts.
/// </summary>
public class HomeViewModel : PropertyChangedHandlerBase, INavigableTo
{
    /// <summary>
    /// The view model of the remote control the home page hosts.
    /// </summary>
    public INavigableTo RemoteControl { get; set; }

    /// <inheritdoc />
    public Task OnNavigatingTo(INavigationParameters parameters) => RemoteControl?.OnNavigatingTo(parameters) ?? Task.CompletedTask;

    /// <inheritdoc />
    public Task OnNavigatedTo(INavigationParameters parameters) => RemoteControl?.OnNavigatedTo(parameters) ?? Task.CompletedTask;
}
