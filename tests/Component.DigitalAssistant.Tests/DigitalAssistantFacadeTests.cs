using Component.Contracts.Models;
using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.Facade;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Component.DigitalAssistant.Services;
using Component.DigitalAssistant.ViewModel;
using Component.HearingAidSimulation.Extensions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.DigitalAssistant.Tests;

[Collection(SimulatedHearingSystemCollection.Name)]
public class DigitalAssistantFacadeTests
{
    private const string OriginalNaturalFocus = "Step04";
    private readonly SimulatedHearingSystem _simulation;
    private readonly DigitalAssistantApp _app;
    private readonly IDigitalAssistantFacade _facade;

    public DigitalAssistantFacadeTests(SimulatedHearingSystem simulation)
    {
        _simulation = simulation;
        _app = new DigitalAssistantApp(simulation);
        _app.Configuration["DigitalAssistant.LeftHiTypeUri"] = "hi://left";
        _app.Configuration["DigitalAssistant.RightHiTypeUri"] = "hi://right";
        _facade = _app.Get<IDigitalAssistantFacade>();
    }

    private IEnumerable<ChatElement> Elements() => _facade.ChatElementsInHistory
        .SelectMany(e => e is GroupedTextSuggestionChatElement g ? g.Messages.Cast<ChatElement>().Append(g.ProgrammingChat) : new[] { e });

    private string[] Texts() => Elements().OfType<TextChatElement>().Select(t => t.Text).ToArray();

    private SuggestionChatElement[] Suggestions() => _facade.ChatElementsInHistory
        .OfType<GroupedTextSuggestionChatElement>().SelectMany(g => g.Suggestions).ToArray();

    private Task Pick(string answer) => Suggestions().Single(s => s.Text == answer).Interaction();

    private async Task<string> NaturalFocusOnHearingAid() =>
        (await _simulation.HearingSystem.DigitalAssistant().GetContextInformationAsync(Side.Left, 1, CancellationToken.None)).NaturalFocusStrengthPreset;

    private void SetConnection(ConnectionStatus status) =>
        ((FakeDeviceStateExtension)_simulation.HearingSystem.DeviceState()).SetConnectionStatus(ReceiverSide.Both, status);

    /// <summary>
    /// The performance event of the key, tracked in the background.
    /// </summary>
    private async Task<DataTrackingEvent> TrackedPerformance(string measurementKey)
    {
        for (var attempt = 0; attempt < 200; attempt++)
        {
            lock (_app.TrackedEvents)
            {
                var trackingEvent = _app.TrackedEvents.FirstOrDefault(e => e.EventType == "Performance" && (string)e.Fields["MeasurementKey"] == measurementKey);
                if (trackingEvent is not null) return trackingEvent;
            }
            await Task.Delay(10);
        }
        throw new Xunit.Sdk.XunitException($"No performance event {measurementKey}");
    }

    private async Task StartWithOriginalSettings()
    {
        await _app.Get<IHearingSystemAdapter>().SetActorSettingsAsync(new() { NaturalFocusStrength = OriginalNaturalFocus });
        await _facade.NavigatedTo();
    }

    [Fact]
    public async Task Conversation_PickingAComplaint_WritesTheSolutionToTheHearingAid_ThenAsksForARating()
    {
        await StartWithOriginalSettings();
        Assert.Equal(new[] { "Hi, I am your assistant.", "What bothers you?" }, Texts());
        Assert.Equal(new[] { "Sounds are too loud", "My own voice sounds odd" }, Suggestions().Select(s => s.Text));

        await Pick("Sounds are too loud");

        Assert.Equal("Step02", await NaturalFocusOnHearingAid());
        var programming = Elements().OfType<ProgrammingChatElement>().Single();
        Assert.Equal((false, "Natural focus lowered", "settings_changed.svg"), (programming.ProgrammingInProgress, programming.Message, programming.ImageSource));
        Assert.Equal(new[] { "Better", "Worse" }, Suggestions().Select(s => s.Text));
        Assert.False(_facade.IsProgrammingInProgress());
        var guid = await _app.Get<IHearingSystemAdapter>().GetDigitalAssistantGuidAsync();
        Assert.Equal(OriginalNaturalFocus, _app.CloudFittings[guid].NaturalFocusStrength);
        Assert.Equal(true, _app.Configuration["DigitalAssistant.HaveThereBeenAnyDaChanges"]);
        Assert.Contains(_app.TrackedEvents, e => e.EventType == "DigitalAssistantUserSelection" && (string)e.Fields["DigitalAssistantUserSelection"] == "Solution");

        await Pick("Better");
        Assert.Equal("Glad to hear.", Texts().Last());
        Assert.True(_facade.ShouldNavigateToWelcomePage());
    }

    [Fact]
    public async Task Undo_OffersTheQuestionAgain_WithoutTheAnswerGiven()
    {
        await StartWithOriginalSettings();
        await Pick("My own voice sounds odd");
        Assert.Equal(new[] { "At home", "Outside" }, Suggestions().Select(s => s.Text));
        var echoed = _facade.ChatElementsInHistory.OfType<TextChatElement>().Single(t => t.Text == "My own voice sounds odd");
        Assert.True(echoed.CanRevert);

        await echoed.Interaction();

        Assert.DoesNotContain("My own voice sounds odd", Texts());
        Assert.Equal(new[] { "Sounds are too loud", "My own voice sounds odd" }, Suggestions().Select(s => s.Text));
        Assert.Contains(_app.TrackedEvents, e => e.EventType == "DigitalAssistantUndoFromLastSelection");
    }

    [Fact]
    public async Task RevertChanges_WritesTheOriginalSettingsBack_AndTheRestartedChatSaysSo()
    {
        await StartWithOriginalSettings();
        await Pick("Sounds are too loud");
        Assert.Equal("Step02", await NaturalFocusOnHearingAid());

        await _facade.OpenSettingsActionSheet(false);
        Assert.Equal(new[] { "Settings_ConsentText", "DigitalAssistant_NewChatTitle", "DigitalAssistant_RevertChanges" }.Order(), _app.MenuOptions.Order());
        await _app.MenuSelection(_app.MenuOptions.IndexOf("DigitalAssistant_RevertChanges"));

        Assert.Equal(OriginalNaturalFocus, await NaturalFocusOnHearingAid());
        Assert.Equal(false, _app.Configuration["DigitalAssistant.HaveThereBeenAnyDaChanges"]);
        Assert.Equal(new[] { "Your original settings are back.", "What bothers you?" }, Texts());
    }

    [Fact]
    public async Task RevertChanges_Declined_OrWithoutAnyChange_LeavesTheHearingAidAlone()
    {
        await StartWithOriginalSettings();
        await _facade.OpenSettingsActionSheet(false);
        Assert.Contains("DigitalAssistant_RevertChanges", _app.MenuOptions);

        await Pick("Sounds are too loud");
        _app.AlertAnswer = false;
        await _facade.OpenSettingsActionSheet(false);
        await _app.MenuSelection(_app.MenuOptions.IndexOf("DigitalAssistant_RevertChanges"));

        Assert.Equal("Step02", await NaturalFocusOnHearingAid());
        Assert.Contains("Did that help?", Texts());
    }

    [Fact]
    public async Task NoDialogFromBackendOrCache_ShowsTryAgainLater()
    {
        _app.Backend = () => null;

        await _facade.NavigatedTo();

        Assert.Equal("DigitalAssistant_TryAgainLater", Texts().Last());
        Assert.Empty(Suggestions());
    }

    [Fact]
    public async Task Readiness_FollowsTheHearingAidsAssistant_AndOnboardingIsShownOnce()
    {
        await _facade.InitializeHiConnection(true, Guid.Empty);
        Assert.False(await _facade.IsReadyForDA());

        await _facade.InitializeHiConnection(true, Guid.NewGuid());
        Assert.True(await _facade.ShouldShowOnboarding());
        await _facade.OnboardingFinished(true);
        Assert.False(await _facade.ShouldShowOnboarding());

        await _facade.DeleteDataOnConsentRevoke();
        Assert.Equal(new[] { PendingChangesType.DeletePatientData }, _app.PendingChanges);
    }

    [Fact]
    public async Task ContextInformationPage_ShowsBothHearingAidsValues()
    {
        var viewModel = _app.Get<DigitalAssistantGetContextInformationViewModel>();

        await viewModel.GetDigitalAssistantContextInformation();

        var guid = viewModel.Properties.Single(p => p.PropertyName == "DigitalAssistantGuid");
        Assert.Equal(("6c17120f-de10-4954-a794-a6479f9a6f48", "6c17120f-de10-4954-a794-a6479f9a6f48"), (guid.ValueLeft, guid.ValueRight));
        Assert.StartsWith("Read context information in", viewModel.ContextInformationText);
    }

    [Fact]
    public async Task StartingAChat_TracksHowLongItTook()
    {
        await _facade.NavigatedTo();

        var tracked = await TrackedPerformance("StartNewChat");
        Assert.IsType<long>(tracked.Fields["Duration"]);
    }

    [Fact]
    public async Task SolutionWithTheHearingAidsGone_GoesOnAtTheNotConnectedNode_AndItsProcessingIsTracked()
    {
        var graph = DigitalAssistantApp.Graph();
        graph.DialogRoot.Children[0].Children.Add(new DigitalAssistantNode { Name = "Handling", Message = "Please connect your hearing aids." });
        _app.Backend = () => graph;
        await StartWithOriginalSettings();
        SetConnection(ConnectionStatus.Disconnected);
        try
        {
            await Pick("Sounds are too loud");

            Assert.Equal("Please connect your hearing aids.", Texts().Last());
            Assert.Empty(Elements().OfType<ProgrammingChatElement>());
            await TrackedPerformance("ProcessNode-Solution");
        }
        finally
        {
            SetConnection(ConnectionStatus.Connected);
        }
    }

    [Fact]
    public async Task MockHiConnection_FromTheDebugMenu_KeepsTheHearingAid_EvenWhenItReportsNoConnection()
    {
        var adapter = _app.Get<IHearingSystemAdapter>();
        await _facade.OpenSettingsActionSheet(true);
        await _app.MenuSelection(_app.MenuOptions.IndexOf("Mock HI connection"));
        Assert.True(adapter.UseMockHiConnection);
        Assert.Equal("6c17120f-de10-4954-a794-a6479f9a6f48", await adapter.GetDigitalAssistantGuidAsync());

        SetConnection(ConnectionStatus.Disconnected);
        try
        {
            Assert.True(await adapter.SetActorSettingsAsync(new() { NaturalFocusStrength = OriginalNaturalFocus }));
            adapter.UseMockHiConnection = false;
            Assert.Null(await adapter.GetDigitalAssistantGuidAsync());
        }
        finally
        {
            SetConnection(ConnectionStatus.Connected);
        }
    }
}
