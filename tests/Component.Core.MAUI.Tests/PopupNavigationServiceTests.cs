using Component.Contracts.Models;
using Component.Core.MAUI.Models;
using Component.Core.MAUI.Services;
using Microsoft.Extensions.DependencyInjection;
using Mopups.Pages;
using Mopups.Services;

namespace Component.Core.MAUI.Tests;

public class PopupNavigationServiceTests
{
    [Fact]
    public async Task ShowsByPathSkipsDuplicatesAndRemovesOneOrAll()
    {
        await MopupService.Instance.PopAllAsync();
        var repository = new ViewRepository(new ServiceCollection().AddSingleton<InfoPopup>().BuildServiceProvider());
        await repository.Register<InfoPopup>("/info");
        await repository.Register<ToastView>("/toast");
        var popups = new PopupNavigationService(repository);
        var pushed = new List<PopupNavigationEventArgs>();
        var popped = new List<PopupNavigationEventArgs>();
        popups.Pushed += (_, e) => pushed.Add(e);
        popups.Popped += (_, e) => popped.Add(e);
        var viewModel = new object();

        await popups.ShowPopupAsync("/info", viewModel);
        await popups.ShowPopupAsync("/toast", animate: false);
        await popups.ShowPopupAsync("/info");

        Assert.Equal(2, MopupService.Instance.PopupStack.Count);
        Assert.Same(viewModel, pushed[0].Page.ToRgPopupPage().BindingContext);
        Assert.IsType<ToastView>(pushed[1].Page.ToRgPopupPage().Content);
        Assert.False(pushed[1].IsAnimated);

        await popups.RemovePopupAsync(pushed[0].Page);
        Assert.IsType<ToastView>(Assert.Single(MopupService.Instance.PopupStack).Content);
        await popups.RemoveAllPopupAsync();
        Assert.Empty(MopupService.Instance.PopupStack);
        Assert.Equal(new[] { pushed[0].Page, pushed[1].Page }, popped.Select(e => e.Page));
    }

    public class InfoPopup : PopupPage;

    public class ToastView : ContentView;
}
