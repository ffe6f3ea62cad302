using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Component.CloudProMobile.SignalRClient.Contracts;
using DRALADEX.Maui.Tests;

namespace Component.CloudProMobile.CloudProgrammer.Tests.App;

/// <summary>
/// A session the professional opened on the backend stand-in's CloudPro relay: what the professional
/// sends the app, and the hub calls the app made in it.
/// </summary>
internal sealed class RelaySession
{
    public const string Hcp = "hcp-1";
    public const string Patient = "patient-1";
    public const string ConnexxPatient = "cxx-patient-1";

    private RelaySession(RemoteFittingRequest request)
    {
        Request = request;
    }

    /// <summary>
    /// The session's request, with its relay, hub and channel token.
    /// </summary>
    public RemoteFittingRequest Request { get; }

    private string Messages => $"/admin/cloudpro/sessions/{Request.ChannelToken}/messages";

    /// <summary>
    /// The professional opens a session on the hub.
    /// </summary>
    public static async Task<RelaySession> OpenAsync(string hubName = "RemoteFittingHub") =>
        new(await BackendAdmin.PostAsync<RemoteFittingRequest>("/admin/cloudpro/sessions",
            new { ConnexxId = Hcp, PatientId = Patient, ConnexxPatientId = ConnexxPatient, HubName = hubName }));

    /// <summary>
    /// The professional calls the method on the app with the message; false when the app is not connected.
    /// </summary>
    public async Task<bool> SendAsync(string method, object message)
    {
        var response = await BackendAdmin.Client.PostAsJsonAsync(Messages, new { Method = method, Argument = JsonSerializer.SerializeToNode(message, message.GetType()) });
        return response.IsSuccessStatusCode;
    }

    /// <summary>
    /// The hub calls the method on the app with the arguments as given, without a sender; false when
    /// the app is not connected.
    /// </summary>
    public async Task<bool> SendWithoutSenderAsync(string method, params object[] arguments)
    {
        var nodes = new JsonArray(arguments.Select(argument => JsonSerializer.SerializeToNode(argument, argument.GetType())).ToArray());
        var response = await BackendAdmin.Client.PostAsJsonAsync(Messages, new { Method = method, Arguments = nodes });
        return response.IsSuccessStatusCode;
    }

    /// <summary>
    /// The arguments of each call of the method the app made, in order.
    /// </summary>
    public async Task<JsonArray[]> CallsAsync(string method) =>
        (await BackendAdmin.Client.GetFromJsonAsync<JsonArray>(Messages))
            .Where(call => (string)call["Method"] == method)
            .Select(call => call["Arguments"].AsArray())
            .ToArray();

    /// <summary>
    /// Waits for the app's call of the method with the count, and gives its arguments.
    /// </summary>
    public async Task<JsonArray> WaitForCallAsync(string method, int count = 1)
    {
        JsonArray[] calls = null;
        await StartedApp.WaitAsync(async () => (calls = await CallsAsync(method)).Length >= count);
        return calls[count - 1];
    }
}
