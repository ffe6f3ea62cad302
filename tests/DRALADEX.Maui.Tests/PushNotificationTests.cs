using Android.Content;
using Component.Contracts;
using Component.Telecare.Chat.ViewModels;
using DRALADEX.Core.Models;
using DRALADEX.Core.Services.Utilities;
using DRALADEX.Maui.Services.PushNotification;
using Firebase.Messaging;
using Newtonsoft.Json;
using RENBEVIA.Foundation.Locator.Basic;
using ChatConfigurationKeys = Component.Telecare.Chat.ConfigurationKeys;
using LessonsConfigurationKeys = Component.Telecare.Lessons.ConfigurationKeys;
using NotificationManager = Android.App.NotificationManager;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// Push messages of the messaging service reaching the started app: the notification shown, the app
/// informed, and the notification's tap handed to the app's activity.
/// </summary>
[Collection(nameof(StartedApp))]
public class PushNotificationTests(StartedApp app)
{
    private static NotificationManager Notifications =>
        (NotificationManager)Android.App.Application.Context.GetSystemService(Context.NotificationService);

    [Fact]
    public async Task ChatPush_ShowsItsTitleAndText_AndTellsTheChatToFetchItsMessages()
    {
        var configuration = BasicLocator.CurrentBasic.Resolve<IConfigurationService>();
        await configuration.SetConfiguration(ChatConfigurationKeys.ShouldUpdateTelecareChatMessages, false);
        var payload = JsonConvert.SerializeObject(new Dictionary<string, string> { ["title"] = "Anna Berg", ["body"] = "Your new settings are ready." });

        Deliver("Chat", payload);

        var notification = Notifications.ActiveNotifications.Values.Single(shown => shown.ContentTitle == "Anna Berg");
        Assert.Equal("Your new settings are ready.", notification.ContentText);
        Assert.Equal(payload, notification.ContentIntent.Intent.GetStringExtra(NotificationPayload.PayloadKey));
        await StartedApp.WaitAsync(() => configuration.GetConfiguration(ChatConfigurationKeys.ShouldUpdateTelecareChatMessages));
    }

    [Fact]
    public async Task ChatAndLessonsNotificationTaps_HandedToTheActivity_OpenTheChatAndTheLessons()
    {
        // The chat has opened once it scrolls to its last message; only then does it listen for new ones, so
        // leaving it earlier would leave it listening.
        var chat = BasicLocator.CurrentBasic.Resolve<AudiologistViewModel>();
        var chatOpened = false;
        void Opened() => chatOpened = true;
        chat.UpdateChatView += Opened;
        await TapOpensAsync<Component.Telecare.Chat.Maui.Views.AudiologistView>("Chat", "A new message.", () => chatOpened);
        chat.UpdateChatView -= Opened;
        await TapOpensAsync<Component.Telecare.Lessons.MAUI.Views.HearingLessonsPage>("LessonReset", "New lessons to read.", () => true);
    }

    [Fact]
    public async Task LessonsPush_WhileTheAppRuns_RestartsTheLessons()
    {
        var configuration = BasicLocator.CurrentBasic.Resolve<IConfigurationService>();
        await configuration.SetConfiguration(LessonsConfigurationKeys.IsLessonRestarted, false);
        var payload = JsonConvert.SerializeObject(new Dictionary<string, string> { ["title"] = "Lessons", ["body"] = "Your lessons start again." });

        Deliver("LessonReset", payload);

        await StartedApp.WaitAsync(() => configuration.GetConfiguration(LessonsConfigurationKeys.IsLessonRestarted));
    }

    [Fact]
    public void TokenIssuedByTheMessagingService_CountsAsGenerated()
    {
        var platformService = BasicLocator.CurrentBasic.Resolve<PlatformServices>();

        new PushNotificationMessagingService().DeliverNewToken("device-token-1");

        Assert.True(platformService.AreTokensGenerated());
    }

    /// <summary>
    /// Delivers a push of the type, taps its notification and waits for the page it opens; once the page has
    /// opened, back home.
    /// </summary>
    private async Task TapOpensAsync<TPage>(string type, string body, Func<bool> opened) where TPage : Microsoft.Maui.Controls.Page
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        Deliver(type, JsonConvert.SerializeObject(new Dictionary<string, string> { ["title"] = type, ["body"] = body }));
        var notification = Notifications.ActiveNotifications.Values.Single(shown => shown.ContentText == body);

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => app.Platform.Activity.DeliverNewIntent(notification.ContentIntent.Intent));

        await app.WaitForPageAsync<TPage>();
        await StartedApp.WaitAsync(() => Task.FromResult(opened()));
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }

    private static void Deliver(string type, string payload) =>
        new PushNotificationMessagingService().DeliverMessage(new RemoteMessage(new Dictionary<string, string>
        {
            [NotificationPayload.PushNotificationTypeKey] = type,
            [NotificationPayload.PayloadKey] = payload,
        }));
}
