using Component.Contracts;
using Component.Contracts.Models;

namespace Component.RemoteControl.ViewModels;

/// <summary>
/// The home screen; passes its showing on to its parts.
/// </summary>
internal class HomeViewModel : INavigableTo
{
    /// <summary>
    /// The parts of the home screen.
    /// </summary>
    public IList<HomeViewChildViewModel> HomeViewChildViewModels { get; } = new List<HomeViewChildViewModel>();

    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    public async Task OnNavigatedTo(INavigationParameters parameters)
    {
        foreach (var homeViewChildViewModel in HomeViewChildViewModels)
        {
            await homeViewChildViewModel.NavigatedTo();
        }
    }
}
