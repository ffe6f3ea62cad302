using Component.Contracts;
using Component.Contracts.Models;

namespace Component.HaDataProvider.Tests.App;

/// <summary>
/// Records the popups shown and how many were removed.
/// </summary>
internal sealed class PopupRecorder : IPopupNavigationService
{
    public List<(string Path, object ViewModel)> Shown { get; } = new();

    public int Removed { get; private set; }

    public event EventHandler<PopupNavigationEventArgs> Pushed;

    public event EventHandler<PopupNavigationEventArgs> Popped;

    public Task ShowPopupAsync(string viewPath, object viewModel = null, bool animate = true)
    {
        Shown.Add((viewPath, viewModel));
        return Task.CompletedTask;
    }

    public Task RemovePopupAsync()
    {
        Removed++;
        return Task.CompletedTask;
    }

    public Task RemovePopupAsync(bool animate) => RemovePopupAsync();

    public Task RemovePopupAsync(IPopupPage popupPage) => RemovePopupAsync();

    public Task RemovePopupAsync(IPopupPage popupPage, bool animate) => RemovePopupAsync();

    public Task RemoveAllPopupAsync(bool animate = true) => RemovePopupAsync();
}
