using System.Globalization;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Navigation;
using Component.Telecare.Chat.Enums;
using Component.Telecare.Chat.Maui.Views;
using Component.Telecare.Chat.Models.ChatElement;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Telecare.Chat.ViewModels;
using Component.Telecare.Core.Abstractions.Models;
using DRALADEX.Maui.Tests;
using Maui.Essentials.Host;
using Microsoft.Maui.ApplicationModel;
using Telecare.Tests;

namespace Component.Telecare.Chat.Tests;

[Collection(nameof(StartedApp))]
public class ChatTests(StartedApp app)
{
    private static async Task<string> SendSettingsAsync(object settings)
    {
        var patient = await TelecareSteps.PatientUuidAsync();
        var message = await BackendAdmin.PostAsync<JsonObject>($"/admin/patients/{patient}/equalizer-settings", settings);
        return (string)message["Payload"]["Setting_uuid"];
    }

    private static async Task<JsonArray> StoredMessagesAsync() =>
        (await BackendAdmin.Client.GetFromJsonAsync<JsonObject>("/admin/store"))["Patients"][0]["ChatMessages"].AsArray();

    private async Task<AudiologistViewModel> OpenChatAsync(INavigationParameters parameters = null)
    {
        await TelecareSteps.ConnectAsync(app);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => TelecareSteps.Resolve<INavigationService>().NavigateAsync(NavigationPaths.AudiologistView, parameters));
        return (AudiologistViewModel)(await app.WaitForPageAsync<AudiologistView>()).BindingContext;
    }

    private static async Task<FourBandEqualizerChatElement> ShownSettingsAsync(AudiologistViewModel chat, string settingsUuid)
    {
        await StartedApp.WaitAsync(() => Task.FromResult(chat.History.OfType<FourBandEqualizerChatElement>().Any(element => element.SettingUuid == settingsUuid)));
        return chat.History.OfType<FourBandEqualizerChatElement>().Single(element => element.SettingUuid == settingsUuid);
    }

    [Fact]
    public async Task ChatPage_MarksTheProfessionalsMessagesRead_ShowsRemoteTuningAsEqualizer_AndSendsAHandedOverMessageAsDigitalAssistant()
    {
        var settingsUuid = await SendSettingsAsync(new { Message = "Try these settings.", ProgramSlot = 0, Valid = true, Band1 = 2, Band2 = 0, Band3 = -2, Band4 = 1 });

        var chat = await OpenChatAsync(new NavigationParameters { { "ChatMessage", "The assistant could not help me." }, { "SendChatMessageToHcp", true } });

        var tuning = await ShownSettingsAsync(chat, settingsUuid);
        Assert.Same(chat.ApplyFourBandEqualizerCommand, tuning.InteractionCommand);
        await StartedApp.WaitAsync(async () => (await StoredMessagesAsync()).Where(message => (string)message["MessageOrigin"] == "PORTAL").All(message => message["ReadOnDate"] != null));
        var sent = (await StoredMessagesAsync()).Last(message => (string)message["MessageOrigin"] == "APP");
        Assert.Equal(("The assistant could not help me.", "DigitalAssistant"), ((string)sent["Message"], (string)sent["MessageType"]));
        await StartedApp.WaitAsync(() => Task.FromResult(chat.History.OfType<TextWithImageChatElement>().Any(element => element.Message == "The assistant could not help me.")));

        await TelecareSteps.BackHomeAsync(app);
    }

    [Fact]
    public async Task ApplyingTheSettings_UpdatesTheProgram_ReportsTheUpdateToTheProfessional_AndShowsItInTheChat()
    {
        var settingsUuid = await SendSettingsAsync(new { Message = "Softer highs.", ProgramSlot = 0, Valid = true, Band1 = 0, Band2 = 0, Band3 = -3, Band4 = -3 });
        var chat = await OpenChatAsync();
        var tuning = await ShownSettingsAsync(chat, settingsUuid);
        var programName = TelecareSteps.Resolve<IProgramUtilities>().GetProgramName(0);
        var shownBefore = DRALADEX.Host.HostAlerts.Shown.Count;

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => tuning.InteractionCommand.Execute(settingsUuid));

        Assert.StartsWith($"alert: {TelecareSteps.Text(LocalizationKeys.AudiologistProgramUpdateTitle)} {programName} ",
            await TelecareSteps.AlertAsync(shownBefore, LocalizationKeys.AudiologistProgramUpdateTitle));
        await TelecareSteps.AlertAsync(shownBefore, LocalizationKeys.AudiologistUpdateSuccessfulTitle);
        var applied = await BackendAdmin.WaitForStoredAsync(store => store["Patients"][0]["EqualizerSettings"][settingsUuid]["AppliedOn"] == null ? null : store["Patients"][0]["EqualizerSettings"][settingsUuid]);
        var updateMessage = string.Format(CultureInfo.InvariantCulture, TelecareSteps.Text(LocalizationKeys.RemoteFittingUpdateMessage), programName, "");
        Assert.Equal(updateMessage, (string)applied["ApplyMessage"]);
        await StartedApp.WaitAsync(() => Task.FromResult(chat.History.OfType<TextChatElement>().Any(element => element.Source == ChatElementSource.Local && element.Message == updateMessage)));

        await TelecareSteps.BackHomeAsync(app);
    }

    [Fact]
    public async Task InvalidOrUnknownSettings_ShowTheirAlert_AndNothingIsReported()
    {
        var settingsUuid = await SendSettingsAsync(new { Message = "Old settings.", ProgramSlot = 0, Valid = false });
        var chat = await OpenChatAsync();
        var tuning = await ShownSettingsAsync(chat, settingsUuid);
        var shownBefore = DRALADEX.Host.HostAlerts.Shown.Count;

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => tuning.InteractionCommand.Execute(settingsUuid));
        await TelecareSteps.AlertAsync(shownBefore, LocalizationKeys.RemoteTuningInvalidSettingsTitle);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => tuning.InteractionCommand.Execute(Guid.NewGuid().ToString()));
        await TelecareSteps.AlertAsync(shownBefore, LocalizationKeys.HttpErrorMessagesHttpRequestErrorTitle);

        var stored = await BackendAdmin.Client.GetFromJsonAsync<JsonObject>("/admin/store");
        Assert.Null(stored["Patients"][0]["EqualizerSettings"][settingsUuid]["AppliedOn"]);
        await TelecareSteps.BackHomeAsync(app);
    }

    [Fact]
    public async Task ANewMessageNotificationReloadsTheOpenChat_AndARefreshOfflineWarns()
    {
        var chat = await OpenChatAsync();
        var configuration = TelecareSteps.Resolve<IConfigurationService>();
        var patient = await TelecareSteps.PatientUuidAsync();
        (await BackendAdmin.Client.PostAsJsonAsync($"/admin/patients/{patient}/chat/messages", new { Message = "Did the new settings help?" })).EnsureSuccessStatusCode();

        await configuration.SetConfiguration(ConfigurationKeys.ShouldUpdateTelecareChatMessages, true);

        await StartedApp.WaitAsync(() => Task.FromResult(chat.History.OfType<TextChatElement>().Any(element => element.Message == "Did the new settings help?")));
        await StartedApp.WaitAsync(async () => !await configuration.GetConfiguration(ConfigurationKeys.ShouldUpdateTelecareChatMessages));
        var shownBefore = DRALADEX.Host.HostAlerts.Shown.Count;
        await TelecareSteps.OfflineAsync(async () =>
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => chat.RefreshCommand.ExecuteAsync(null));
            await TelecareSteps.AlertAsync(shownBefore, LocalizationKeys.HttpErrorMessagesShowNoInternetConnectionTitle);
            Assert.False(chat.IsRefreshing);
        });

        await TelecareSteps.BackHomeAsync(app);
    }

    [Fact]
    public async Task InfoPage_ListsTheOpeningHoursFromTheCulturesFirstDay_InItsTimeFormat_AndOpensMailAndMaps()
    {
        var launcher = (HostLauncher)TelecareSteps.Resolve<ILauncher>();
        launcher.Install("mailto");
        var hcp = new HcpInformation
        {
            HcpName = "Maren Holt", Email = "praxis@example.org", PracticeAddress = "Lindenweg 12",
            OpeningHours = new Dictionary<string, List<Slot>>
            {
                ["monday"] = [new Slot { Opening = "14:00:00", Closing = "18:30:00" }, new Slot { Opening = "08:00:00", Closing = "12:00:00" }],
                ["Sunday"] = [new Slot { Opening = "09:00:00", Closing = "12:00:00" }],
                ["Someday"] = [],
            },
        };

        try
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(async () =>
            {
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
                await TelecareSteps.Resolve<INavigationService>().NavigateAsync(NavigationPaths.AudiologistInfoView, new NavigationParameters { { "HcpInformation", hcp } });
            });
            var info = (AudiologistInfoViewModel)(await app.WaitForPageAsync<AudiologistInfoView>()).BindingContext;

            Assert.Equal(new[] { DayOfWeek.Sunday, DayOfWeek.Monday }, info.AudiologistOpeningHoursList.Select(day => day.Day));
            Assert.Equal("MONDAY", info.AudiologistOpeningHoursList[1].DayString);
            Assert.Equal(new[] { "08:00 AM", "02:00 PM" }, info.AudiologistOpeningHoursList[1].Slots.Select(slot => slot.Opening));
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            {
                info.MailToHcpCommand.Execute(null);
                info.OpenMapsCommand.Execute(null);
            });
            await StartedApp.WaitAsync(() => Task.FromResult(launcher.Opened.Count >= 2 && launcher.Opened[^1].Host == "maps.google.com"));
            Assert.Equal(new Uri("mailto:praxis@example.org"), launcher.Opened[^2]);
            Assert.Equal(new Uri("https://maps.google.com/?q=Lindenweg+12"), launcher.Opened[^1]);
        }
        finally
        {
            launcher.Uninstall("mailto");
        }

        await TelecareSteps.BackHomeAsync(app);
    }
}
