/*
 * Shows and removes popups on the Mopups singleton popup stack, resolving popup content by view
 * path through the view repository. Content that is already a PopupPage is pushed as is, while a
 * plain View is wrapped in a new PopupPage. Pushes go through one static semaphore shared by all
 * instances. Mopups Pushed and Popped events are re-raised with converted pages, and removal first
 * checks the stack so an empty stack or an absent page completes without calling Mopups.
 */
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.MAUI.Models;
using Mopups.Interfaces;
using Mopups.Pages;
using Mopups.Services;
using EventArgs = System.EventArgs;

namespace Component.Core.MAUI.Services;

public sealed class PopupNavigationService : IPopupNavigationService
{
    private readonly IPopupNavigation _popupNavigationService;
    private readonly IViewRepository _viewRepository;

    public PopupNavigationService(IViewRepository viewRepository)
    {
        // MopupService.Instance is process-wide, so every instance watches the same stack and
        // raises its own events for any push or pop.
        _popupNavigationService = MopupService.Instance;
        _popupNavigationService.Pushed += OnPopupPushed;
        _popupNavigationService.Popped += OnPopupPopped;
        _viewRepository = viewRepository;
    }

    public async Task ShowPopupAsync(string viewPath, object? viewModel = null, bool animate = true)
    {
        // The optional view model is passed to the repository as the binding context.
        var element = await GetViewFromViewPath(viewPath, viewModel);

        switch (element)
        {
            case PopupPage popupPage:
                await PushPopupPageAsync(popupPage, animate);
                break;
            case View view:
                // A new wrapper is created on every call, so duplicate detection for wrapped views
                // compares Content rather than the page instance.
                var popupView = new PopupPage { Content = view };
                await PushPopupPageAsync(popupView, animate);
                break;
            default:
                // A null result from the repository also ends here, because null matches neither
                // type pattern.
                throw new InvalidOperationException($"View type registered at {viewPath} is an invalid popup content type");
        }
    }

    public Task RemovePopupAsync()
    {
        return RemovePopupAsync(true);
    }

    public Task RemovePopupAsync(bool animate)
    {
        return !_popupNavigationService.PopupStack.Any()
            ? Task.CompletedTask
            : _popupNavigationService.PopAsync(animate);
    }

    public Task RemovePopupAsync(IPopupPage popupPage)
    {
        return RemovePopupAsync(popupPage, true);
    }

    public Task RemovePopupAsync(IPopupPage popupPage, bool animate)
    {
        // The component page is converted to a Mopups page and removed only if the stack contains
        // it.
        var rgPopupPage = popupPage.ToRgPopupPage();
        return !_popupNavigationService.PopupStack.Contains(rgPopupPage)
            ? Task.CompletedTask
            : _popupNavigationService.RemovePageAsync(rgPopupPage, animate);
    }

    public Task RemoveAllPopupAsync(bool animate = true)
    {
        return !_popupNavigationService.PopupStack.Any()
            ? Task.CompletedTask
            : _popupNavigationService.PopAllAsync(animate);
    }

    public event EventHandler<PopupNavigationEventArgs>? Pushed;
    public event EventHandler<PopupNavigationEventArgs>? Popped;

    private void OnPopupPushed(object? sender, Mopups.Events.PopupNavigationEventArgs e)
    {
        var args = new PopupNavigationEventArgs(e.Page.FromRgPopupPage(), e.IsAnimated);
        Pushed?.Invoke(this, args);
    }

    private void OnPopupPopped(object? sender, Mopups.Events.PopupNavigationEventArgs e)
    {
        var args = new PopupNavigationEventArgs(e.Page.FromRgPopupPage(), e.IsAnimated);
        Popped?.Invoke(this, args);
    }


    /// <summary>
    /// A static semaphore with one permit, shared by all instances, so pushes run one at a time.
    /// </summary>
    private static readonly SemaphoreSlim Semaphore = new(1, 1);
    private async Task PushPopupPageAsync(PopupPage popupPage, bool animate)
    {
        try
        {
            // If no popup is showing while the permit is taken, a permit is returned first so this
            // call does not block on it.
            if (_popupNavigationService.PopupStack.Count == 0 && Semaphore.CurrentCount == 0)
            {
                Semaphore.Release();
            }
            await Semaphore.WaitAsync();

            // Ignore if the page is already in navigation stack
            if (IsPageOnNavigationStack(popupPage))
            {
                // Returning inside try still runs finally, which releases the permit.
                return;
            }
            await _popupNavigationService.PushAsync(popupPage, animate);
        }
        finally
        {
            Semaphore.Release();
        }
    }

    private bool IsPageOnNavigationStack(ContentPage popupPage)
    {
        // A page counts as shown if the same instance is on the stack or any stacked page has the
        // same Content. This catches a View wrapped again in a fresh PopupPage.
        return _popupNavigationService.PopupStack.Any(x => x == popupPage)
               || _popupNavigationService.PopupStack.Any(x => x.Content == popupPage.Content);
    }

    private async Task<VisualElement?> GetViewFromViewPath(string viewPath, object? bindingContext)
    {
        return await _viewRepository.Retrieve<VisualElement>(viewPath, bindingContext);
    }
}
