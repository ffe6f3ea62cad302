using Component.Consent;
using Component.Consent.ViewModels;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.MAUI.Models;
using DRALADEX.Maui.Tests;
using Mopups.Services;
using RENBEVIA.Foundation.Locator.Basic;

namespace Component.Core.MAUI.Tests;

[Collection(nameof(StartedApp))]
public class PopupNavigationServiceTests(StartedApp app)
{
    [Fact]
    public async Task ShowsByPath_RemovesOneOrAll_AndReportsPushesAndPops()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var popups = BasicLocator.CurrentBasic.Resolve<IPopupNavigationService>();
        var pushed = new List<PopupNavigationEventArgs>();
        var popped = new List<PopupNavigationEventArgs>();
        EventHandler<PopupNavigationEventArgs> onPushed = (_, e) => pushed.Add(e);
        EventHandler<PopupNavigationEventArgs> onPopped = (_, e) => popped.Add(e);
        popups.Pushed += onPushed;
        popups.Popped += onPopped;
        var first = new DialogAndPopUpPageViewModel { Title = "First" };
        var second = new DialogAndPopUpPageViewModel { Title = "Second" };
        try
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await popups.ShowPopupAsync(ViewPaths.DialogAndPopUp, first);
                await popups.ShowPopupAsync(ViewPaths.DialogAndPopUp, second, animate: false);
            });

            Assert.Equal(new object[] { first, second }, MopupService.Instance.PopupStack.Select(popup => popup.BindingContext));
            Assert.Equal((true, false), (pushed[0].IsAnimated, pushed[1].IsAnimated));

            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => popups.RemovePopupAsync(pushed[0].Page));
            Assert.Same(second, Assert.Single(MopupService.Instance.PopupStack).BindingContext);
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => popups.RemoveAllPopupAsync());
            Assert.Empty(MopupService.Instance.PopupStack);
            Assert.Equal(new[] { pushed[0].Page.ToRgPopupPage(), pushed[1].Page.ToRgPopupPage() }, popped.Select(e => e.Page.ToRgPopupPage()));
        }
        finally
        {
            popups.Pushed -= onPushed;
            popups.Popped -= onPopped;
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => popups.RemoveAllPopupAsync());
        }
    }
}
