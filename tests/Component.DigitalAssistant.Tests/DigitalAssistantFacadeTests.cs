using Component.Contracts;
using Component.DigitalAssistant.Abstractions.Interfaces;
using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.Facade;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.MAUI.Views;
using Component.DigitalAssistant.ViewModel;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Extensions;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Maui.Tests;
using DRALADEX.Navigation.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.DigitalAssistant.Tests;

/// <summary>
/// The digital assistant of the started app, opened from its debug menu on the connected fake hearing
/// aids, its dialog from the backend stand-in: a chat test starts a new chat from the settings sheet.
/// </summary>
[Collection(nameof(StartedApp))]
public class DigitalAssistantFacadeTests(StartedApp app)
{
    private const string OriginalNaturalFocus = "Step04";

    private static T Resolve<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private static IDigitalAssistantFacade Facade => Resolve<IDigitalAssistantFacade>();

    private static string Localized(string key) => Resolve<ILocalizationService>().GetLocalizedString(key);

    private static IHearingSystem HearingSystem => Resolve<IBleHearingSystemProvider>().BleHearingSystem;

    private static IEnumerable<ChatElement> Elements() => Facade.ChatElementsInHistory
        .SelectMany(e => e is GroupedTextSuggestionChatElement g ? g.Messages.Cast<ChatElement>().Append(g.ProgrammingChat) : new[] { e });

    private static string[] Texts() => Elements().OfType<TextChatElement>().Select(t => t.Text).ToArray();

    private static string[] Offered() => Facade.ChatElementsInHistory.OfType<GroupedTextSuggestionChatElement>().LastOrDefault()?.Suggestions.Select(s => s.Text).ToArray() ?? [];

    private static async Task<string> NaturalFocusOnHearingAid() =>
        (await HearingSystem.DigitalAssistant().GetContextInformationAsync(Side.Left, (int)await HearingSystem.GetExtension<IProgramExtension>().GetAsync(Side.Left), CancellationToken.None))?.NaturalFocusStrengthPreset;

    /// <summary>
    /// Opens the assistant, writes the original settings and starts a new chat, whose complaints are offered.
    /// </summary>
    private async Task<ChatViewModel> StartNewChatAsync()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        await Resolve<IHearingSystemAdapter>().SetActorSettingsAsync(new() { NaturalFocusStrength = OriginalNaturalFocus });
        await app.Platform.NavigateAsync(DraladexViewPaths.DebugPage);
        var debug = (DebugViewModel)(await app.WaitForPageAsync<DebugPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => debug.SelectedOption = debug.Options.Single(option => option.Title == "Digital Assistant"));
        var chat = (ChatViewModel)(await app.WaitForPageAsync<DigitalAssistantPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(!chat.IsUiLocked && Offered().Length > 0));
        await OpenSettingsAsync(Localized("DigitalAssistant_NewChatTitle"));
        await StartedApp.WaitAsync(() => Task.FromResult(!chat.IsUiLocked && Offered().Contains("Sounds are too loud") && !Texts().Contains("Sounds are too loud")));
        return chat;
    }

    private async Task OpenSettingsAsync(string option, bool isDebugMode = false)
    {
        var shown = DRALADEX.Host.HostAlerts.Shown.Count;
        DRALADEX.Host.HostAlerts.Answer(option);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Facade.OpenSettingsActionSheet(isDebugMode));
        await StartedApp.WaitAsync(() => Task.FromResult(DRALADEX.Host.HostAlerts.Shown.Count > shown));
    }

    private async Task Pick(ChatViewModel chat, string answer)
    {
        SuggestionChatElement offered = null;
        await StartedApp.WaitAsync(() => Task.FromResult(!chat.IsUiLocked
            && (offered = Facade.ChatElementsInHistory.OfType<GroupedTextSuggestionChatElement>().LastOrDefault()?.Suggestions.FirstOrDefault(s => s.Text == answer)) != null));
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => chat.InteractCommand.ExecuteAsync(offered));
    }

    private async Task BackHomeAsync()
    {
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Resolve<INavigationService>().SetRootView(DraladexViewPaths.HomePage));
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
    }

    [Fact]
    public async Task Undo_OffersTheQuestionAgain_WithoutTheAnswerGiven()
    {
        var chat = await StartNewChatAsync();
        try
        {
            var complaints = Offered();
            await Pick(chat, "My own voice sounds odd");
            TextChatElement echoed = null;
            await StartedApp.WaitAsync(() => Task.FromResult(!chat.IsUiLocked && (echoed = Facade.ChatElementsInHistory.OfType<TextChatElement>().SingleOrDefault(t => t.Text == "My own voice sounds odd")) != null));
            Assert.True(echoed.CanRevert);

            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => echoed.Interaction());

            await StartedApp.WaitAsync(() => Task.FromResult(!chat.IsUiLocked && !Texts().Contains("My own voice sounds odd")));
            Assert.Equal(complaints, Offered());
        }
        finally
        {
            await BackHomeAsync();
        }
    }

    [Fact]
    public async Task RevertChanges_Declined_LeavesTheHearingAidsAlone()
    {
        var chat = await StartNewChatAsync();
        try
        {
            await Pick(chat, "Sounds are too loud");
            await StartedApp.WaitAsync(async () => await NaturalFocusOnHearingAid() == "Step02");
            var shown = DRALADEX.Host.HostAlerts.Shown.Count;
            DRALADEX.Host.HostAlerts.Answer(Localized("DigitalAssistant_RevertChanges"));
            DRALADEX.Host.HostAlerts.Answer(Localized("Cancel"));

            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Facade.OpenSettingsActionSheet(false));

            await StartedApp.WaitAsync(() => Task.FromResult(DRALADEX.Host.HostAlerts.Shown.Count >= shown + 2));
            Assert.Equal("Step02", await NaturalFocusOnHearingAid());
            Assert.Contains("Did that help?", Texts());
            await Resolve<IHearingSystemAdapter>().SetActorSettingsAsync(new() { NaturalFocusStrength = OriginalNaturalFocus });
        }
        finally
        {
            await BackHomeAsync();
        }
    }

    [Fact]
    public async Task MockHiConnection_FromTheDebugSettings_KeepsTheHearingAid_EvenWhenItReportsNoConnection()
    {
        await StartNewChatAsync();
        var adapter = Resolve<IHearingSystemAdapter>();
        var deviceState = (FakeDeviceStateExtension)HearingSystem.DeviceState();
        try
        {
            var guid = await adapter.GetDigitalAssistantGuidAsync();

            await OpenSettingsAsync(Localized("Mock HI connection"), isDebugMode: true);

            Assert.True(adapter.UseMockHiConnection);
            deviceState.SetConnectionStatus(ReceiverSide.Both, ConnectionStatus.Disconnected);
            Assert.Equal(guid, await adapter.GetDigitalAssistantGuidAsync());
            Assert.True(await adapter.SetActorSettingsAsync(new() { NaturalFocusStrength = OriginalNaturalFocus }));
            adapter.UseMockHiConnection = false;
            Assert.Null(await adapter.GetDigitalAssistantGuidAsync());
        }
        finally
        {
            adapter.UseMockHiConnection = false;
            deviceState.SetConnectionStatus(ReceiverSide.Both, ConnectionStatus.Connected);
            await BackHomeAsync();
        }
    }

    [Fact]
    public async Task Readiness_FollowsTheHearingAidsAssistant_AndTheConnectedFakesMakeItSupported()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var guid = Guid.Parse(await Resolve<IHearingSystemAdapter>().GetDigitalAssistantGuidAsync());
        Assert.True(await Resolve<IDigitalAssistantComponentStateHandler>().IsDigitalAssistantSupported());

        await Facade.InitializeHiConnection(true, Guid.Empty);
        try
        {
            Assert.False(await Facade.IsReadyForDA());
        }
        finally
        {
            await Facade.InitializeHiConnection(true, guid);
        }

        Assert.True(await Facade.IsReadyForDA());
    }

    [Fact]
    public async Task Chat_ResumedOnTheAssistantsPage_ScrollsToTheEndOnly()
    {
        var chat = await StartNewChatAsync();
        try
        {
            var updates = new List<bool>();
            chat.ViewUpdateRequested += updates.Add;

            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Facade.NavigatedTo());

            chat.ViewUpdateRequested -= updates.Add;
            Assert.Equal(new[] { true }, updates);
        }
        finally
        {
            await BackHomeAsync();
        }
    }
}
