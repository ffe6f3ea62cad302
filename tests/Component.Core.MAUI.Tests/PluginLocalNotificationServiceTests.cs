using Component.Contracts;
using Component.Contracts.Models;
using DRALADEX.Maui.Tests;
using Plugin.LocalNotification;
using RENBEVIA.Foundation.Locator.Basic;

namespace Component.Core.MAUI.Tests;

[Collection(nameof(StartedApp))]
public class PluginLocalNotificationServiceTests(StartedApp app)
{
    [Fact]
    public async Task ShowsListsClearsAndReportsTaps()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var notificationCenter = (LocalNotificationCenter)BasicLocator.CurrentBasic.Resolve<INotificationService>();
        var notifications = BasicLocator.CurrentBasic.Resolve<ILocalNotificationService>();
        var granted = notificationCenter.UserGrantsPermission;
        LocalNotificationActionEventArgs tapped = null;
        EventHandler<LocalNotificationActionEventArgs> onTap = (_, e) => tapped = e;
        notifications.LocalNotificationActionHandler += onTap;
        notificationCenter.UserGrantsPermission = true;
        try
        {
            Assert.True(await notifications.EnableLocalPushNotifications());
            Assert.True(await notifications.ShowNotification(new LocalNotificationRequest { NotificationId = 1, Title = "Assistant", Body = "Tap to open", ReturningData = "assistant" }));
            Assert.True(await notifications.ShowNotification(new LocalNotificationRequest { NotificationId = 2, Title = "Reminder", AppIcon = "reminder" }));
            Assert.False(await notifications.ShowNotification(null));

            var delivered = await notifications.GetAllDeliveredNotifications();
            Assert.Equal(new[] { "Tap to open", null }, delivered.Select(request => request.Body));
            Assert.Equal(new[] { "foregroundservicestatusbar", "reminder" }, delivered.Select(request => request.AppIcon));
            Assert.Empty(await notifications.GetAllPendingNotifications());

            notificationCenter.Tap(1);
            Assert.Equal("assistant", tapped.Request.ReturningData);

            Assert.True(notifications.ClearNotifications(new[] { 1 }));
            Assert.Single(await notifications.GetAllDeliveredNotifications());
            Assert.True(notifications.ClearAllNotifications());
            Assert.Empty(await notifications.GetAllDeliveredNotifications());
        }
        finally
        {
            notifications.LocalNotificationActionHandler -= onTap;
            notificationCenter.UserGrantsPermission = granted;
            notifications.ClearAllNotifications();
        }
    }
}
