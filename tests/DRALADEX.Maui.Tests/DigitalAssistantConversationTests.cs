using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Component.Contracts;
using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.MAUI.Views;
using Component.DigitalAssistant.ViewModel;
using Component.HearingAidConnection.Abstractions;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Maui.Views.Home;
using DRALADEX.Navigation.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// A conversation with the digital assistant of the started app, whose dialog graph comes from the
/// backend stand-in: a complaint's solution is written to the fake hearing aids and undone again.
/// </summary>
[Collection(nameof(StartedApp))]
public class DigitalAssistantConversationTests(StartedApp app)
{
    private const string FakeDigitalAssistantId = "6c17120f-de10-4954-a794-a6479f9a6f48";

    [Fact]
    public async Task Complaint_WritesTheSolutionToTheHearingAids_AndWorseUndoesIt()
    {
        var chat = await OpenTheAssistant();

        await Pick(chat, "Sounds are too loud");
        await StartedApp.WaitAsync(async () => await NaturalFocusOfBothSides() == ("Step02", "Step02"));

        await Pick(chat, "Worse");
        await StartedApp.WaitAsync(async () => await NaturalFocusOfBothSides() == ("Step04", "Step04"));

        var store = await BackendAdmin.Client.GetFromJsonAsync<JsonObject>("/admin/store");
        var assistant = store["DigitalAssistant"]["Assistants"][FakeDigitalAssistantId].AsObject();
        Assert.Equal((FakeDigitalAssistantId, "Step04"), ((string)assistant["OriginalFittingSetting"]["FittingId"], (string)assistant["OriginalFittingSetting"]["NaturalFocusStrength"]));
        Assert.True(assistant.ContainsKey("ChatbotBackendState"));

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().SetRootView(DraladexViewPaths.HomePage));
        await app.WaitForPageAsync<HomePage>();
    }

    private async Task<ChatViewModel> OpenTheAssistant()
    {
        await app.Platform.NavigateAsync(DraladexViewPaths.DebugPage);
        var debug = (DebugViewModel)(await app.WaitForPageAsync<DebugPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => debug.SelectedOption = debug.Options.Single(option => option.Title == "Digital Assistant"));
        return (ChatViewModel)(await app.WaitForPageAsync<DigitalAssistantPage>()).BindingContext;
    }

    /// <summary>
    /// Taps the answer the assistant offers now, once the chat takes taps.
    /// </summary>
    private async Task Pick(ChatViewModel chat, string answer)
    {
        SuggestionChatElement offered = null;
        await StartedApp.WaitAsync(() => Task.FromResult(!chat.IsUiLocked
            && (offered = chat.ChatElements.OfType<GroupedTextSuggestionChatElement>().SelectMany(group => group.Suggestions).LastOrDefault(suggestion => suggestion.Text == answer)) != null));
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => chat.InteractCommand.ExecuteAsync(offered));
    }

    private static async Task<(string Left, string Right)> NaturalFocusOfBothSides()
    {
        var hearingSystem = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;
        async Task<string> Of(Side side)
        {
            var program = await hearingSystem.GetExtension<IProgramExtension>().GetAsync(side);
            return (await hearingSystem.DigitalAssistant().GetContextInformationAsync(side, (int)program, CancellationToken.None))?.NaturalFocusStrengthPreset;
        }

        return (await Of(Side.Left), await Of(Side.Right));
    }
}
