using System.Globalization;
using System.Net;
using Component.Contracts.Models;
using Component.Core.Navigation;
using Component.Telecare.Chat.Enums;
using Component.Telecare.Chat.Models.ChatElement;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Telecare.Chat.Tests.App;
using Component.Telecare.Chat.ViewModels;
using Component.Telecare.Core.Abstractions.Models;

namespace Component.Telecare.Chat.Tests;

public class ChatTests
{
    private const string Messages = "/api/app/chat/messages";

    private static string Message(string id, string type, string origin, string payload = "null", string readOn = "null") =>
        $"{{\"Id\":\"{id}\",\"Message\":\"m{id}\",\"CreateDate\":\"2024-01-0{id}T10:00:00Z\",\"MessageType\":\"{type}\",\"MessageOrigin\":\"{origin}\",\"ReadOnDate\":{readOn},\"Payload\":{payload}}}";

    private static string Body(ChatApp app, HttpMethod method) => app.Backend.Bodies[app.Backend.Calls.FindIndex(call => call.Method == method)];

    private static async Task Eventually(Func<bool> condition)
    {
        for (var i = 0; i < 500 && !condition(); i++)
        {
            await Task.Delay(20);
        }
    }

    [Fact]
    public async Task ChatPage_ShowsTheStoredHistory_MarksTheProfessionalsMessagesRead_AndSendsAndKeepsTheWearersMessages()
    {
        using var app = new ChatApp();
        app.Backend.Answers[$"GET {Messages}"] = (HttpStatusCode.OK,
            $"[{Message("3", "RemoteTuning", "PORTAL", "{\"ProgramSlot\":1,\"Setting_uuid\":\"s-1\"}")},{Message("2", "Text", "APP")},{Message("1", "Text", "PORTAL", readOn: "\"2024-01-01T11:00:00Z\"")}]");
        app.Backend.Answers[$"PUT {Messages}/read"] = (HttpStatusCode.OK, "");
        app.Backend.Answers[$"POST {Messages}"] = (HttpStatusCode.OK, "{}");
        var chat = app.Resolve<AudiologistViewModel>();

        await chat.OnNavigatingTo(null);
        await chat.OnNavigatedTo(new NavigationParameters { { "ChatMessage", "hello" }, { "SendChatMessageToHcp", true } });
        await Eventually(() => app.Backend.Calls.ToArray().Any(call => call.Method == HttpMethod.Post) && chat.History.Count == 4);

        Assert.Equal("Dr. Ear", chat.AudiologistImageAndNameViewModel.HcpProfileName);
        Assert.Equal("[\"3\"]", Body(app, HttpMethod.Put));
        Assert.Contains("ClearBadge", app.Host.Log);
        Assert.Contains("\"MessageType\":\"DigitalAssistant\"", Body(app, HttpMethod.Post));
        Assert.Equal(new[] { "TextChatElement.Remote", "TextChatElement.Local", "FourBandEqualizerChatElement.Remote", "TextWithImageChatElement.Local" },
            chat.History.Select(element => element.EasyName));
        var tuning = (FourBandEqualizerChatElement)chat.History[2];
        Assert.Equal(("s-1", "[Audiologist_ProgramUpdate_Title] P2"), (tuning.SettingUuid, tuning.UpdateMessage));
        Assert.Same(chat.ApplyFourBandEqualizerCommand, tuning.InteractionCommand);

        app.Backend.Answers[$"GET {Messages}"] = (HttpStatusCode.OK, $"[{Message("4", "Text", "PORTAL", readOn: "\"2024-01-01T11:00:00Z\"")}]");
        await chat.RefreshCommand.ExecuteAsync(null);
        Assert.Equal("pageNumber=1&pageSize=20", app.Backend.Calls.Last(call => call.Method == HttpMethod.Get).RequestUri.Query.TrimStart('?'));
        Assert.Equal(5, chat.History.Count);
        Assert.Contains(chat.History, element => element is TextWithImageChatElement { Message: "hello" });

        app.Host.Online = false;
        var stored = await app.Resolve<IChatRepository>().GetAsync(0, 20);
        Assert.Equal(5, stored.ChatMessages.Count);
    }

    [Fact]
    public async Task ChatPage_ReloadsTheFirstPageWhenANotificationFlagsNewMessages_AndWarnsWhenOfflineOnRefresh()
    {
        using var app = new ChatApp();
        app.Backend.Answers[$"GET {Messages}"] = (HttpStatusCode.OK, $"[{Message("1", "OutOfOffice", "PORTAL", readOn: "\"2024-01-01T11:00:00Z\"")}]");
        var chat = app.Resolve<AudiologistViewModel>();
        await chat.OnNavigatingTo(null);
        await chat.OnNavigatedTo(null);

        app.Backend.Answers[$"GET {Messages}"] = (HttpStatusCode.OK, $"[{Message("2", "Text", "PORTAL", readOn: "\"2024-01-01T11:00:00Z\"")}]");
        await app.Configuration.SetConfiguration(ConfigurationKeys.ShouldUpdateTelecareChatMessages, true);
        await Eventually(() => chat.History.OfType<TextChatElement>().Any(element => element.Message == "m2"));
        Assert.Equal(new[] { "m2" }, chat.History.OfType<TextChatElement>().Select(element => element.Message));
        Assert.False(await app.Configuration.GetConfiguration(ConfigurationKeys.ShouldUpdateTelecareChatMessages));

        app.Host.Online = false;
        await chat.RefreshCommand.ExecuteAsync(null);
        Assert.Equal("[HttpErrorMessages_ShowNoInternetConnection_Title]", app.Host.Dialogs.Single().Title);
        Assert.False(chat.IsRefreshing);
    }

    [Fact]
    public async Task ApplyFourBandEqualizer_SwitchesTheProgram_ConfirmsAndReportsTheUpdate_AndRefusesInvalidOrUnreachableSettings()
    {
        using var app = new ChatApp();
        app.Backend.Answers["GET /api/app/equalizer-settings/s-1"] = (HttpStatusCode.OK, "{\"Valid\":true,\"ProgramSlot\":1,\"Band1\":9,\"Band2\":0,\"Band3\":-2,\"Band4\":1}");
        app.Backend.Answers["POST /api/app/equalizer-settings/s-1/apply"] = (HttpStatusCode.OK, "");
        var service = app.Resolve<IApplyFourBandEqualizerSettingsService>();
        var applied = new List<string>();
        service.SuccessfullyApplied += applied.Add;
        app.Host.ConnectionState = Component.HearingAidConnection.Abstractions.ConnectionState.Disconnected;

        await service.ApplyEqualizerSettingsAsync("s-1");
        await Eventually(() => applied.Count > 0);

        Assert.Contains("WriteProgram Universal", app.Host.Log);
        Assert.Equal(new[] { "[Audiologist_ProgramUpdate_Title] P2", "[Audiologist_ConfirmationTone_Tilte]", "[Audiologist_UpdateSuccessful_Title]" },
            app.Host.Dialogs.Select(dialog => dialog.Title));
        Assert.Equal("[Audiologist_ConfirmationTune_SubTilte]", app.Host.Dialogs[1].Message);
        Assert.Equal("[RemoteFitting_UpdateMessage]", Assert.Single(applied));
        Assert.Equal("{\"Message\":\"[RemoteFitting_UpdateMessage]\"}", Body(app, HttpMethod.Post));

        app.Host.Dialogs.Clear();
        app.Backend.Answers["GET /api/app/equalizer-settings/s-2"] = (HttpStatusCode.OK, "{\"Valid\":false}");
        await service.ApplyEqualizerSettingsAsync("s-2");
        await service.ApplyEqualizerSettingsAsync("s-3");
        Assert.Equal(new[] { "[RemoteTuning_InvalidSettingsTitle]", "[HttpErrorMessages_HttpRequestError_Title]" }, app.Host.Dialogs.Select(dialog => dialog.Title));
    }

    [Fact]
    public async Task AudiologistInfo_ListsTheOpeningHoursFromTheCulturesFirstDay_InThePhonesTimeFormat_AndOpensContacts()
    {
        using var app = new ChatApp();
        app.Host.Culture = CultureInfo.GetCultureInfo("de-DE");
        app.Host.TwentyFourHours = false;
        var info = app.Resolve<AudiologistInfoViewModel>();

        await info.OnNavigatedTo(new NavigationParameters { { "HcpInformation", new HcpInformation
        {
            HcpName = "Dr. Ear", PhoneNumber = "123", Email = "a@b.c", PracticeAddress = "Main St 1",
            OpeningHours = new Dictionary<string, List<Slot>>
            {
                ["sunday"] = [new Slot { Opening = "09:00:00", Closing = "12:00:00" }],
                ["Monday"] = [new Slot { Opening = "14:00:00", Closing = "18:30:00" }, new Slot { Opening = "08:00:00", Closing = "12:00:00" }],
                ["Someday"] = [],
            }
        } } });

        Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Sunday }, info.AudiologistOpeningHoursList.Select(day => day.Day));
        Assert.Equal("MONTAG", info.AudiologistOpeningHoursList[0].DayString);
        Assert.Equal(new[] { "08:00 AM", "02:00 PM" }, info.AudiologistOpeningHoursList[0].Slots.Select(slot => slot.Opening));
        info.CallHcpCommand.Execute(null);
        info.MailToHcpCommand.Execute(null);
        info.OpenMapsCommand.Execute(null);
        Assert.Equal(new[] { "Dial 123", "Open mailto:a@b.c", "Open https://maps.google.com/?q=Main+St+1" }, app.Host.Log);
    }

    [Fact]
    public void ChatHistory_ReadsElementsOfTheActiveSession_CountsTheOthersUnread_AndRetiresSuggestionsOnAReply()
    {
        using var app = new ChatApp();
        var history = app.Resolve<IChatHistory>();
        var first = new TextChatElement(ChatElementSource.Remote, SessionType.TeleCare, DateTime.Now, ChatElementType.Text, "a");
        var suggestion = new SuggestionChatElement(ChatElementSource.Remote, SessionType.TeleCare, DateTime.Now, ChatElementType.Text, "b");

        history.Append(first);
        history.Append(suggestion);
        history.Append(new TextChatElement(ChatElementSource.Local, SessionType.TeleCare, DateTime.Now, ChatElementType.Text, "c"));
        Assert.Equal((ReadStatus.Read, 3, false), (first.ReadStatus, history.ChatElementsInHistory.Count, suggestion.IsActive));

        history.ActiveChatSession.Suspend();
        history.Append(new TextChatElement(ChatElementSource.Remote, SessionType.TeleCare, DateTime.Now, ChatElementType.Text, "d"));
        Assert.Equal((1, 3), (history.ActiveChatSession?.UnreadMessages ?? history.OpenChatSessions[0].UnreadMessages, history.ChatElementsInHistory.Count));
        history.OpenChatSessions[0].Resume();
        Assert.Equal(4, history.ChatElementsInHistory.Count);
    }
}
