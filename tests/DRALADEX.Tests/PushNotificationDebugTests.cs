using Component.Contracts;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Newtonsoft.Json.Linq;
using DRALADEX.Tests.App;
using VideoCall.Ui.ViewModels;
using VideoCall.Ui.Views;

namespace DRALADEX.Tests;

public class PushNotificationDebugTests
{
    [Fact]
    public async Task TriggerPush_ShowsAVideoCallNotificationWithItsPayload_AndClearRemovesIt()
    {
        using var app = new DebugPagesApp();
        await app.Resolve<ILocalNotificationService>().EnableLocalPushNotifications();
        var viewModel = ActivatorUtilities.CreateInstance<PushNotificationDebugViewModel>((IServiceProvider)app.Container);
        var page = new PushNotificationDebugPage { BindingContext = viewModel };
        viewModel.Title = "Incoming call";
        viewModel.BodyText = "Your audiologist calls";
        viewModel.CallerName = "Dr. Ear";

        viewModel.TriggerPushCommand.Execute(null);

        Assert.StartsWith("Notification ", viewModel.Message);
        var grid = (Grid)((ScrollView)page.Content).Content;
        Assert.Contains(grid.Children.OfType<Label>(), label => label.Text == viewModel.Message);
        await Wait.Until(() => app.Notifications.GetDeliveredNotificationList().Result.Count == 1);
        var shown = app.Notifications.GetDeliveredNotificationList().Result.Single();
        Assert.Equal(("Incoming call", "Your audiologist calls"), (shown.Title, shown.Description));
        var data = JObject.Parse(shown.ReturningData);
        Assert.Equal("VideoCallRequest", (string)data["type"]);
        Assert.Equal(("12345", "VIDEO", "Dr. Ear"), ((string)data["payload"]["sessionID"], (string)data["payload"]["callType"], (string)data["payload"]["callerName"]));

        viewModel.ClearNotificationsCommand.Execute(null);
        Assert.Equal("All notifications cleared", viewModel.Message);
        Assert.Empty(await app.Notifications.GetDeliveredNotificationList());
    }
}
