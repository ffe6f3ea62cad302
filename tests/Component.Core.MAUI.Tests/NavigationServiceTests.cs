using Component.Contracts;
using Component.Contracts.Exceptions;
using Component.Telecare.Connection;
using DRALADEX.Maui.Tests;
using DRALADEX.Navigation.Contracts;
using RENBEVIA.Foundation.Locator.Basic;

namespace Component.Core.MAUI.Tests;

[Collection(nameof(StartedApp))]
public class NavigationServiceTests(StartedApp app)
{
    private static INavigationService Navigation => BasicLocator.CurrentBasic.Resolve<INavigationService>();

    private Task<string[]> StackAsync() => app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        ((FlyoutPage)Application.Current.Windows[0].Page).Detail.Navigation.NavigationStack.Select(page => page.GetType().Name).ToArray());

    private Task OnMainThread(Func<INavigationService, Task> step) => app.Platform.MainThread.InvokeOnMainThreadAsync(() => step(Navigation));

    [Fact]
    public async Task NavigatesByPath_BackOnePage_BackToAPage_AndToTheRoot()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        try
        {
            await OnMainThread(navigation => navigation.NavigateAsync(DraladexViewPaths.DebugPage));
            await OnMainThread(navigation => navigation.NavigateAsync(DraladexViewPaths.LogPage));
            Assert.True(await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Navigation.IsPageOnNavigationStack(DraladexViewPaths.LogPage)));
            await OnMainThread(navigation => navigation.GoBackAsync());
            Assert.Equal(new[] { "HomePage", "DebugPage" }, await StackAsync());

            await OnMainThread(navigation => navigation.NavigateAsync(DraladexViewPaths.LogPage));
            await OnMainThread(navigation => navigation.GoBackToPageAsync(DraladexViewPaths.HomePage));
            Assert.Equal(new[] { "HomePage" }, await StackAsync());

            await OnMainThread(navigation => navigation.NavigateAsync(DraladexViewPaths.DebugPage));
            await OnMainThread(navigation => navigation.NavigateAsync(DraladexViewPaths.LogPage));
            await OnMainThread(navigation => navigation.PopToRootAsync());
            Assert.Equal(new[] { "HomePage" }, await StackAsync());
            Assert.False(await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Navigation.IsPageOnNavigationStack(DraladexViewPaths.DebugPage)));
        }
        finally
        {
            await OnMainThread(navigation => navigation.PopToRootAsync());
        }
    }

    [Fact]
    public async Task IgnoresTheShownPage_StaysOnTheRoot_AndRefusesToGoBackToAPageNotOnTheStack()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();

        await OnMainThread(navigation => navigation.NavigateAsync(DraladexViewPaths.HomePage));
        await OnMainThread(navigation => navigation.GoBackAsync());

        Assert.Equal(new[] { "HomePage" }, await StackAsync());
        await Assert.ThrowsAsync<NavigationException>(() => OnMainThread(navigation => navigation.GoBackToPageAsync(DraladexViewPaths.DebugPage)));
    }

    [Fact]
    public async Task OnlyTheTopPageKeepsItsBackButtonHandling()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        try
        {
            await OnMainThread(navigation => navigation.NavigateAsync(NavigationPaths.TelecareSetupPage));
            var setup = await app.WaitForPageAsync<Telecare.Connection.MAUI.Views.TelecareSetupPage>();
            var handled = await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Shell.GetBackButtonBehavior(setup)?.Command != null && setup.Behaviors.OfType<Behaviors.BackButtonBehavior>().Any());
            await OnMainThread(navigation => navigation.NavigateAsync(DraladexViewPaths.DebugPage));

            Assert.True(handled);
            Assert.Empty(setup.Behaviors);
            Assert.Null(Shell.GetBackButtonBehavior(setup));
        }
        finally
        {
            await OnMainThread(navigation => navigation.PopToRootAsync());
        }
    }
}
