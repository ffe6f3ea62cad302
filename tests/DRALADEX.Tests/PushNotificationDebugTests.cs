using Component.Contracts;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Maui.Tests;
using DRALADEX.Navigation.Contracts;
using Microsoft.Maui.Controls;
using Newtonsoft.Json.Linq;
using Plugin.LocalNotification;
using RENBEVIA.Foundation.Locator.Basic;
using VideoCall.Ui.ViewModels;
using VideoCall.Ui.Views;

namespace DRALADEX.Tests;

/// <summary>
/// The started app's push notification debug page, opened from its debug menu.
/// </summary>
[Collection(nameof(StartedApp))]
public class PushNotificationDebugTests(StartedApp app)
{
    [Fact]
    public async Task TriggerPush_ShowsAVideoCallNotificationWithItsPayload_AndClearRemovesIt()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var notifications = (LocalNotificationCenter)BasicLocator.CurrentBasic.Resolve<INotificationService>();
        notifications.UserGrantsPermission = true;
        await BasicLocator.CurrentBasic.Resolve<ILocalNotificationService>().EnableLocalPushNotifications();
        await app.Platform.NavigateAsync(DraladexViewPaths.DebugPage);
        var debug = (DebugViewModel)(await app.WaitForPageAsync<DebugPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => debug.SelectedOption = debug.Options.Single(option => option.Title == "Push Notification"));
        var page = await app.WaitForPageAsync<PushNotificationDebugPage>();
        var viewModel = (PushNotificationDebugViewModel)page.BindingContext;

        try
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            {
                viewModel.Title = "Incoming call";
                viewModel.BodyText = "Your audiologist calls";
                viewModel.CallerName = "Dr. Ear";
                viewModel.TriggerPushCommand.Execute(null);
            });

            Assert.StartsWith("Notification ", viewModel.Message);
            var grid = await app.Platform.MainThread.InvokeOnMainThreadAsync(() => (Grid)((ScrollView)page.Content).Content);
            Assert.Contains(grid.Children.OfType<Label>(), label => label.Text == viewModel.Message);
            NotificationRequest shown = null;
            await StartedApp.WaitAsync(async () => (shown = (await notifications.GetDeliveredNotificationList()).SingleOrDefault(request => request.Title == "Incoming call")) != null);
            Assert.Equal("Your audiologist calls", shown.Description);
            var data = JObject.Parse(shown.ReturningData);
            Assert.Equal("VideoCallRequest", (string)data["type"]);
            Assert.Equal(("12345", "VIDEO", "Dr. Ear"), ((string)data["payload"]["sessionID"], (string)data["payload"]["callType"], (string)data["payload"]["callerName"]));

            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => viewModel.ClearNotificationsCommand.Execute(null));
            Assert.Equal("All notifications cleared", viewModel.Message);
            Assert.Empty(await notifications.GetDeliveredNotificationList());
        }
        finally
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().SetRootView(DraladexViewPaths.HomePage));
            await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        }
    }
}
