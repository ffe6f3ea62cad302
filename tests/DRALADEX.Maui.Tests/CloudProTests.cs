using System.Net.Http.Json;
using Component.CloudProMobile.CloudProgrammer.Contracts;
using DRALADEX.Host;
using Component.CloudProMobile.SignalRClient.Contracts;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;
using DRALADEX.Core.Models;
using DRALADEX.Maui.Services.PushNotification;
using Firebase.Messaging;
using FitAppBaseShared.CloudPro;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// A remote fitting session of the professional over the SignalR relay of the backend stand-in, from
/// the professional's push, with the started app's fake hearing aids.
/// </summary>
[Collection(nameof(StartedApp))]
public class CloudProTests(StartedApp app)
{
    [Fact]
    public async Task ProfessionalsPushAndTriggerRequest_StartTheConfirmedSession_WhichWritesTheProfessionalsFramesToTheHearingAids()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var trigger = await BackendAdmin.Client.PostAsJsonAsync("/admin/cloudpro/sessions", new { ConnexxId = "hcp-1", PatientId = "patient-1", HubName = "TriggerHub" });
        var triggerMessages = $"/admin/cloudpro/sessions/{(await trigger.Content.ReadFromJsonAsync<RemoteFittingRequest>()).ChannelToken}/messages";
        var request = await BackendAdmin.PostAsync<RemoteFittingRequest>("/admin/cloudpro/sessions",
            new { ConnexxId = "hcp-1", PatientId = "patient-1", HubName = "RemoteFittingHub" });
        var messages = $"/admin/cloudpro/sessions/{request.ChannelToken}/messages";
        var remoteFitting = BasicLocator.CurrentBasic.Resolve<IRemoteFittingService>();
        var alertsBefore = HostAlerts.Shown.Count;

        new PushNotificationMessagingService().DeliverMessage(new RemoteMessage(new Dictionary<string, string>
        {
            [NotificationPayload.PushNotificationTypeKey] = "RemoteFitting",
            [NotificationPayload.PayloadKey] = await trigger.Content.ReadAsStringAsync(),
        }));
        await StartedApp.WaitAsync(async () => (await BackendAdmin.Client.PostAsJsonAsync(triggerMessages,
            new { Method = "RequestRemoteFitting", Arguments = new[] { System.Text.Json.JsonSerializer.SerializeToNode(request) } })).IsSuccessStatusCode);
        await BackendAdmin.WaitForAsync(messages, calls => calls.AsArray().FirstOrDefault(call => (string)call["Method"] == "RegisterClientWithNotification"));

        var sessionId = Guid.NewGuid();
        await Send(messages, "ConfirmationRequestReceived", new ConfirmationRequestDto { SessionId = sessionId, MessageId = Guid.NewGuid(), HcpName = "Dr. Berg", Timeout = 30 });
        var confirmation = await BackendAdmin.WaitForAsync(messages, calls => calls.AsArray().FirstOrDefault(call => (string)call["Method"] == "ConfirmationRequestAnswer"));
        var frameId = Guid.NewGuid();
        await Send(messages, "IICSendFrameReceived", new IICSendFrameRequestDto
        {
            SessionId = sessionId, MessageId = frameId, Side = Side.Right, RequestData = [0x10, 0x20], ExpectedAnswerLength = 3, BleTransceiveTimeoutMs = 2000
        });
        var frameAnswer = await BackendAdmin.WaitForAsync(messages, calls => calls.AsArray().FirstOrDefault(call => (string)call["Method"] == "IICSendFrameAnswer"));
        remoteFitting.StopRemoteFitting();

        Assert.Contains(HostAlerts.Shown.Skip(alertsBefore), alert => alert.Contains("Dr. Berg"));
        Assert.Equal(((int)ConfirmationResult.Yes).ToString(), confirmation["Arguments"][2]["Result"].ToJsonString());
        Assert.Equal(("hcp-1", "patient-1"), ((string)frameAnswer["Arguments"][0], (string)frameAnswer["Arguments"][1]));
        Assert.Equal(frameId.ToString(), (string)frameAnswer["Arguments"][2]["MessageId"]);
        Assert.Equal(((int)CloudProErrorCode.NoError).ToString(), frameAnswer["Arguments"][2]["ErrorCode"].ToJsonString());
        Assert.Equal(Convert.ToBase64String(new byte[3]), (string)frameAnswer["Arguments"][2]["AnswerData"]);
    }

    private static async Task Send(string messages, string method, CloudBaseDto message)
    {
        var response = await BackendAdmin.Client.PostAsJsonAsync(messages, new { Method = method, Argument = System.Text.Json.JsonSerializer.SerializeToNode(message, message.GetType()) });
        response.EnsureSuccessStatusCode();
    }
}
