using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Component.Telecare.Chat;
using Component.Telecare.Chat.Enums;
using Component.Telecare.Chat.Maui.Views;
using Component.Telecare.Chat.Models.ChatElement;
using Component.Telecare.Chat.ViewModels;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The chat with the professional in the started app against the backend stand-in.
/// </summary>
[Collection(nameof(StartedApp))]
public class TelecareChatTests(StartedApp app)
{
    [Fact]
    public async Task ChatShowsTheProfessionalsMessageAndSendsTheWearersToTheServer()
    {
        await TelecareConnection.ConnectAsync(app);
        var patient = await TelecareConnection.PatientUuidAsync(app);
        (await BackendAdmin.Client.PostAsJsonAsync($"/admin/patients/{patient}/chat/messages", new { Message = "How do the new settings sound?" })).EnsureSuccessStatusCode();

        await app.Platform.NavigateAsync(NavigationPaths.AudiologistView);
        var chat = (AudiologistViewModel)(await app.WaitForPageAsync<AudiologistView>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(chat.History.OfType<TextChatElement>().Any(element => element.Message == "How do the new settings sound?")));

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            chat.InputMessage = "Much clearer in the kitchen, thank you.";
            return chat.SendMessageCommand.ExecuteAsync(ChatElementType.Text);
        });

        var store = JsonNode.Parse(await BackendAdmin.Client.GetStringAsync("/admin/store"));
        var sent = store["Patients"][0]["ChatMessages"].AsArray().Last();
        Assert.Equal("Much clearer in the kitchen, thank you.", (string)sent["Message"]);
        Assert.Equal("APP", (string)sent["MessageOrigin"]);
        Assert.Contains(chat.History.OfType<TextChatElement>(), element => element.Message == "Much clearer in the kitchen, thank you.");

        await TelecareConnection.BackHomeAsync(app);
    }
}
