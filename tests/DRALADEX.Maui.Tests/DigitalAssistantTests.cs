using CommunityToolkit.Mvvm.Messaging;
using Component.Contracts;
using Component.Contracts.Models;
using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.MAUI.Views;
using Component.DigitalAssistant.ViewModel;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Maui.Views.Home;
using DRALADEX.Navigation.Contracts;
using Newtonsoft.Json;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The digital assistant of the started app with the fake hearing aids connected.
/// </summary>
[Collection(nameof(StartedApp))]
public class DigitalAssistantTests(StartedApp app)
{
    private const string FakeDigitalAssistantId = "6c17120f-de10-4954-a794-a6479f9a6f48";

    private async Task OpenFromDebugMenu(string title)
    {
        await app.Platform.NavigateAsync(DraladexViewPaths.DebugPage);
        var debug = (DebugViewModel)(await app.WaitForPageAsync<DebugPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => debug.SelectedOption = debug.Options.Single(option => option.Title == title));
    }

    private async Task BackToHome()
    {
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().SetRootView(DraladexViewPaths.HomePage));
        await app.WaitForPageAsync<HomePage>();
    }

    private static Task<bool> ChatStarted(ChatViewModel chat) =>
        Task.FromResult(chat.ChatElements.OfType<TextChatElement>().Any(text => text.Text.StartsWith("You are connected to")));

    [Fact]
    public async Task DigitalAssistant_FromTheDebugMenu_OpensTheChatInDebugMode_AndStartsIt()
    {
        await BackToHome();

        await OpenFromDebugMenu("Digital Assistant");

        var chat = (ChatViewModel)(await app.WaitForPageAsync<DigitalAssistantPage>()).BindingContext;
        Assert.Same(BasicLocator.CurrentBasic.Resolve<Component.DigitalAssistant.Interfaces.IChatViewHandler>(), chat);
        Assert.True(chat.IsDebugMode);
        await StartedApp.WaitAsync(() => ChatStarted(chat));
        await BackToHome();
    }

    [Fact]
    public async Task DigitalAssistantNotification_Tapped_OpensTheChat()
    {
        await BackToHome();

        var tapped = JsonConvert.SerializeObject(new LocalNotificationRequest { NotificationId = 7, ReturningData = "DigitalAssistant" });
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => WeakReferenceMessenger.Default.Send(tapped, "DA_Local_Notification"));

        var chat = (ChatViewModel)(await app.WaitForPageAsync<DigitalAssistantPage>()).BindingContext;
        await StartedApp.WaitAsync(() => ChatStarted(chat));
        await BackToHome();
    }

    [Fact]
    public async Task ContextInformation_FromTheDebugMenu_ReadsTheConnectedFakesAssistant()
    {
        var context = BasicLocator.CurrentBasic.Resolve<DigitalAssistantGetContextInformationViewModel>();

        await OpenFromDebugMenu("Digital Assistant Context Information");

        await StartedApp.WaitAsync(() => Task.FromResult(context.ContextInformationText != null));
        var guid = context.Properties.Single(property => property.PropertyName == "DigitalAssistantGuid");
        Assert.Equal((FakeDigitalAssistantId, FakeDigitalAssistantId), (guid.ValueLeft, guid.ValueRight));
        var naturalFocus = context.Properties.Single(property => property.PropertyName == "NaturalFocusStrengthPreset");
        Assert.Equal(("Step04", "Step04"), (naturalFocus.ValueLeft, naturalFocus.ValueRight));
        await BackToHome();
    }
}
