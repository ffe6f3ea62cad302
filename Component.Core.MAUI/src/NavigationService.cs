/*
 * Drives page navigation on the app's main page. It resolves destination pages by view path
 * through the view repository and pushes or pops them on the current INavigation stack. Every
 * transition runs in the same order: the Navigating hooks on the origin and destination binding
 * contexts, then the stack change, then the Navigated hooks. The Navigation property is re-read
 * from Application.Current.MainPage on each access, so every call works on whichever
 * NavigationPage or flyout detail is current, and SetRootView can replace it. Back-button
 * behaviors are added to incoming IBackButtonAware pages and stripped from pages already on a
 * stack.
 */
using Component.Contracts;
using Component.Contracts.Exceptions;
using Component.Contracts.Models;
using Component.Core.MAUI.Behaviors;
using Microsoft.Extensions.Logging;

namespace Component.Core.MAUI.Services;
public class NavigationService : INavigationService, IRemoveBackButtonHandlingBehavior
{
    private readonly IViewRepository _viewRepository;
    private readonly ILogger<NavigationService> _logger;

    /// <summary>
    /// Resolved again on every access. A NavigationPage main page gives its own navigation and a
    /// FlyoutPage gives its Detail's navigation. Any other main page, including null, is logged and
    /// throws NotSupportedException, so every stack operation fails the same way until one of those
    /// two is set.
    /// </summary>
    internal INavigation Navigation
    {
        get
        {
            switch (Application.Current.MainPage)
            {
                case NavigationPage navigationPage:
                    return navigationPage.Navigation;
                case FlyoutPage flyOutPage:
                    return flyOutPage.Detail.Navigation;
                default:
                    _logger.LogError("Invalid type of MainPage");
                    throw new NotSupportedException(
                        $"MainPage not supported: {Application.Current.MainPage?.GetType().FullName})");
            }
        }
    }

    /// <summary>
    /// Reads the top of the stack by index from the end and throws on an empty stack. GoBackAsync,
    /// GoBackToPageAsync, PopToRootAsync and SetRootView check for emptiness before reading it.
    /// </summary>
    private Page LastPageOnStack => Navigation.NavigationStack[^1];

    public NavigationService(IViewRepository viewRepository, ILogger<NavigationService> logger)
    {
        _viewRepository = viewRepository;
        _logger = logger;
    }

    /// <summary>
    /// The page is resolved, and its INavigatedAware context notified, before the type check. A
    /// request for the type already on top is therefore still resolved, then dropped without a push
    /// or hooks.
    /// </summary>
    public async Task NavigateAsync(string viewPath, INavigationParameters? parameters = null)
    {
        var destinationPage = await ResolvePageFromViewPath(viewPath, parameters);
        var originPage = LastPageOnStack;

        // Compares runtime types, not instances. Pushing a second page of the top page's type is
        // ignored, even with different parameters.
        if (destinationPage.GetType() == originPage.GetType())
        {
            _logger.LogWarning(
                "Navigation requested from {TypeOfOriginPage} to {TypeOfDestinationPage} => Ignoring request",
                originPage.GetType(), destinationPage.GetType());
            return;
        }

        // Runs before the push, so pages already on the stack lose their back-button handler and
        // only the incoming page can get one.
        ObserveBackButtonPress(destinationPage);

        // Navigating hooks finish before PushAsync and Navigated hooks run after it, letting view
        // models prepare state before the page appears.
        await HandleNavigating(originPage, destinationPage, parameters);
        await Navigation.PushAsync(destinationPage);
        await HandleNavigated(originPage, destinationPage, parameters);

        _logger.LogInformation("{NavigationCall}: Navigated from {PreviousPage} to {NextPage}", nameof(NavigateAsync),
            originPage.GetType(), destinationPage.GetType());
    }

    /// <summary>
    /// Pops one page. An empty stack only logs a warning, and a single-page stack is left as is
    /// because its root cannot be popped.
    /// </summary>
    public async Task GoBackAsync()
    {
        if (!Navigation.NavigationStack.Any())
        {
            _logger.LogWarning("NavigationStack is empty");
            return;
        }

        if (Navigation.NavigationStack.Count == 1)
        {
            _logger.LogDebug("Can't go back from the root page");
            return;
        }


        var originPage = LastPageOnStack;
        // This is the page shown after the pop. It is captured before PopAsync so that the hooks
        // receive both pages.
        var destinationPage = Navigation.NavigationStack[^2];

        await HandleNavigating(originPage, destinationPage, null);
        await Navigation.PopAsync();
        await HandleNavigated(originPage, destinationPage, null);

        _logger.LogInformation("{NavigationCall}: Navigated from {PreviousPage} to {NextPage}", nameof(GoBackAsync),
            originPage.GetType(), destinationPage.GetType());
    }

    /// <summary>
    /// The repository resolves a page only to learn its type; that instance is discarded. The stack
    /// is then searched for any page of that type.
    /// </summary>
    public async Task<bool> IsPageOnNavigationStack(string viewPath)
    {
        var pageType = await ResolvePageTypeFromViewPath(viewPath);

        return Navigation.NavigationStack.Any(x => x.GetType() == pageType);
    }

    /// <summary>
    /// Pops pages until the most recent page of the requested type is on top. An empty stack logs
    /// and returns, a target already on top warns and returns, and a type absent from the stack
    /// logs and throws NavigationException. Example: for stack [A, B, C, D], going back to B pops D
    /// then C without animation and runs the hooks for D and B.
    /// </summary>
    public async Task GoBackToPageAsync(string viewPath, INavigationParameters? parameters = null)
    {
        if (!Navigation.NavigationStack.Any())
        {
            _logger.LogInformation("NavigationStack is empty");
            return;
        }

        var destinationPageType = await ResolvePageTypeFromViewPath(viewPath);
        var originPage = LastPageOnStack;

        if (destinationPageType == originPage.GetType())
        {
            _logger.LogWarning("Cannot go back to the page currently shown");
            return;
        }

        if (Navigation.NavigationStack.All(x => x.GetType() != destinationPageType))
        {
            _logger.LogError(
                "The given view path {ViewPath} is not present on the navigation stack and cannot be navigated back to",
                viewPath);
            throw new NavigationException(
                $"The given view path {viewPath} is not present on the navigation stack and cannot be navigated back to");
        }

        // When the type appears more than once, Last picks the copy nearest the top, which is
        // where the pop loop below stops.
        var targetPageFromStack = Navigation.NavigationStack.Last(x => x.GetType() == destinationPageType);

        await HandleNavigating(originPage, targetPageFromStack, parameters);
        // Walks down from the top and pops without animation until it reaches the target type. The
        // hooks bracket the whole sequence, so pages popped in between get no callbacks.
        foreach (var page in Navigation.NavigationStack.Reverse())
        {
            if (page.GetType() == destinationPageType)
            {
                break;
            }

            await Navigation.PopAsync(false);
        }

        await HandleNavigated(originPage, targetPageFromStack, parameters);

        _logger.LogInformation("{NavigationCall}: Navigated from {PreviousPage} to {NextPage}",
            nameof(GoBackToPageAsync), originPage.GetType(), destinationPageType);
    }

    /// <summary>
    /// Replaces the root by wrapping the resolved page in a new NavigationPage. A FlyoutPage main
    /// page keeps its flyout and only its Detail is swapped; any other main page is replaced
    /// entirely.
    /// </summary>
    public async Task SetRootView(string viewPath, INavigationParameters? parameters = null)
    {
        var destinationPage = await ResolvePageFromViewPath(viewPath, parameters);
        var navigationPage = new NavigationPage(destinationPage);

        // Short-circuits before reading Navigation, which would throw for other main page types.
        // With no usable current page, the origin is a new Page with a null binding context, so
        // only the destination's hooks fire.
        var originPage = Application.Current.MainPage is not (NavigationPage or FlyoutPage) ||
                         !Navigation.NavigationStack.Any()
            ? new Page { BindingContext = null }
            : LastPageOnStack;

        // Runs while the old main page is still in place, so behaviors are stripped from the old
        // stack.
        ObserveBackButtonPress(destinationPage);

        // Navigating hooks run before the main page swap and Navigated hooks after it.
        await HandleNavigating(originPage, destinationPage, parameters);

        switch (Application.Current.MainPage)
        {
            case FlyoutPage flyOut:
                flyOut.Detail = navigationPage;
                break;
            default:
                Application.Current.MainPage = navigationPage;
                break;
        }

        await HandleNavigated(originPage, destinationPage, parameters);

        _logger.LogInformation("{NavigationCall}: Navigated from {PreviousPage} to {NextPage}", nameof(SetRootView),
            originPage.GetType(), destinationPage.GetType());
    }

    /// <summary>
    /// Uses index 0 as the destination. With one page on the stack, origin and destination are the
    /// same page, and its context receives both the from and the to hooks.
    /// </summary>
    public async Task PopToRootAsync()
    {
        if (!Navigation.NavigationStack.Any())
        {
            _logger.LogInformation("NavigationStack is empty");
            return;
        }

        var originPage = LastPageOnStack;
        var destinationPage = Navigation.NavigationStack[0];

        await HandleNavigating(originPage, destinationPage, null);
        await Navigation.PopToRootAsync();
        await HandleNavigated(originPage, destinationPage, null);

        _logger.LogInformation("{NavigationCall}: Navigated from {PreviousPage} to {NextPage}", nameof(PopToRootAsync),
            originPage.GetType(), destinationPage.GetType());
    }

    /// <summary>
    /// Awaits the origin's INavigableFrom hook, then the destination's INavigableTo hook, and skips
    /// contexts implementing neither. An exception propagates and stops navigation before the stack
    /// changes.
    /// </summary>
    private static async Task HandleNavigating(Page origin, Page destination, INavigationParameters? parameters)
    {
        if (origin.BindingContext is INavigableFrom navigableFrom)
        {
            await navigableFrom.OnNavigatingFrom(parameters);
        }

        if (destination.BindingContext is INavigableTo navigableTo)
        {
            await navigableTo.OnNavigatingTo(parameters);
        }
    }

    /// <summary>
    /// Same order as HandleNavigating, but run after the stack has changed. An exception here
    /// surfaces after the move has already happened.
    /// </summary>
    private static async Task HandleNavigated(Page origin, Page destination, INavigationParameters? parameters)
    {
        if (origin.BindingContext is INavigableFrom navigableFrom)
        {
            await navigableFrom.OnNavigatedFrom(parameters);
        }

        if (destination.BindingContext is INavigableTo navigableTo)
        {
            await navigableTo.OnNavigatedTo(parameters);
        }
    }

    /// <summary>
    /// Throws InvalidOperationException when the repository returns null for the path.
    /// </summary>
    private async Task<Type> ResolvePageTypeFromViewPath(string viewPath)
    {
        var destinationPage = await _viewRepository.Retrieve<Page>(viewPath);
        if (destinationPage is null)
        {
            throw new InvalidOperationException($"View not found for {viewPath}");
        }

        return destinationPage.GetType();
    }


    /// <summary>
    /// Resolves the page and passes the parameters to an INavigatedAware binding context before the
    /// page is placed anywhere. A page that still has a parent is detached with a warning so it can
    /// go into a new container.
    /// </summary>
    private async Task<Page> ResolvePageFromViewPath(string viewPath, INavigationParameters? parameters)
    {
        var destinationPage = await _viewRepository.Retrieve<Page>(viewPath);

        if (destinationPage is null)
        {
            throw new InvalidOperationException($"View not found for {viewPath}");
        }

        if (destinationPage.BindingContext is INavigatedAware navigatedAwareBindingContext)
        {
            navigatedAwareBindingContext.OnNavigatedTo(parameters);
        }

        if (destinationPage.Parent is not null)
        {
            _logger.LogWarning(
                $"Page of type {destinationPage.GetType().FullName} already has a parent. Make sure its not a singleton!");
            destinationPage.Parent = null;
        }

        return destinationPage;
    }

    /// <summary>
    /// Keeps back-button handling on the newest page. When the main page has a stack, behaviors are
    /// stripped from pages already on it. A BackButtonBehavior bound to the view model's
    /// BackCommand is then added, unless one is already present, which prevents duplicates on
    /// reused instances.
    /// </summary>
    private void ObserveBackButtonPress(Page page)
    {
        if (Application.Current.MainPage is NavigationPage or FlyoutPage)
        {
            RemoveBackButtonHandlingBehaviorFromPreviousPages();
        }
        if (page.BindingContext is not IBackButtonAware backButtonAwareViewModel)
        {
            return;
        }

        if (!page.Behaviors.OfType<BackButtonBehavior>().Any())
        {
            page.Behaviors.Add(new BackButtonBehavior(_logger) { Command = backButtonAwareViewModel.BackCommand });
        }
    }

    /// <summary>
    /// Exposed through IRemoveBackButtonHandlingBehavior and scans only pages with an
    /// IBackButtonAware context. ToList copies the behaviors so that removal does not change the
    /// collection being enumerated.
    /// </summary>
    public void RemoveBackButtonHandlingBehaviorFromPreviousPages()
    {
        foreach (var page in Navigation.NavigationStack.Where(p => p.BindingContext is IBackButtonAware))
        {
            foreach (var backButtonBehavior in page.Behaviors.OfType<BackButtonBehavior>().ToList())
            {
                page.Behaviors.Remove(backButtonBehavior);
            }
        }
    }
}
