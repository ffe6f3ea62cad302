using Component.Contracts.Models;
using Component.Core.MAUI.Services;
using Plugin.LocalNotification;

namespace Component.Core.MAUI.Tests;

public class PluginLocalNotificationServiceTests
{
    [Fact]
    public async Task ShowsListsClearsAndReportsTaps()
    {
        var notificationCenter = new LocalNotificationCenter { UserGrantsPermission = true };
        var notifications = new PluginLocalNotificationService(notificationCenter);
        LocalNotificationActionEventArgs tapped = null;
        notifications.LocalNotificationActionHandler += (_, e) => tapped = e;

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
}
