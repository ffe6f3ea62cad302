using System.Net;
using System.Net.Sockets;
using System.Text;
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.Platform;
using Component.AudioVideoCall.Services.VideoCall;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Tests.App;
using Component.Http.Services;
using Component.Http.Services.Contracts;
using Component.Permission.Abstractions;
using Component.Permission.Abstractions.Bluetooth;
using Component.Permission.Abstractions.Enums;
using DryIoc;
using FM.LiveSwitch;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.AudioVideoCall.Tests;

using Permission = Component.Permission.Abstractions.Models.Permission;

/// <summary>
/// The container with the call component registered by its Startup, the LiveSwitch stand-in, a
/// loopback video-call backend and recording stand-ins for the host's adapter and permissions.
/// </summary>
internal sealed class VideoCallHost : IDisposable, IVideoCallAdapter, IFeatureTrackingService, IBleHearingSystemProvider,
    IPermissionManager, IBluetoothPermissionManager, IPlatformPermissionService
{
    private readonly HttpListener _backend = new();
    private readonly TestApp _app;

    public VideoCallHost()
    {
        var port = FreePort();
        BaseUrl = $"http://127.0.0.1:{port}";
        _backend.Prefixes.Add(BaseUrl + "/");
        _backend.Start();
        _ = ServeAsync();
        _app = new TestApp(services =>
        {
            Core.Startup.ConfigureServices(services);
            services.AddSingleton<ISerializationService, SerializationService>();
            services.AddSingleton<Services.LiveSwitch.ILiveSwitchAdapter>(Adapter);
            services.AddSingleton<IVideoCallAdapter>(this);
            services.AddSingleton<IFeatureTrackingService>(this);
            services.AddSingleton<IBleHearingSystemProvider>(this);
            services.AddSingleton<IPermissionManager>(this);
            services.AddSingleton<IBluetoothPermissionManager>(this);
            services.AddSingleton<IPlatformPermissionService>(this);
        });
    }

    public string BaseUrl { get; }

    public IContainer Container => _app.Container;

    public LiveSwitchAdapter Adapter { get; } = new();

    public HttpStatusCode TokenStatus { get; set; } = HttpStatusCode.OK;

    public List<string> TokenRequests { get; } = new();

    public VideoCallBleModel BleModel { get; set; } = new(PairingType.Other, SideType.None);

    public List<(string Key, object Value)> Tracked { get; } = new();

    public Dictionary<PermissionType, Permission> Permissions { get; } = new();

    public PermissionStatus BluetoothStatus { get; set; } = PermissionStatus.Granted;

    public List<string> Dialogs { get; } = new();

    public Action DialogAccept { get; private set; }

    public int SettingsOpened { get; private set; }

    public IHearingSystem BleHearingSystem { get; set; }

    public event EventHandler<BleHearingSystemChangedEventArgs> BleHearingSystemChanged;

    public Task<IHearingSystem> MakeFakesAvailableAsync() => _app.MakeFakesAvailableAsync();

    private async Task ServeAsync()
    {
        while (_backend.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _backend.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            var path = context.Request.Url.AbsolutePath;
            var status = HttpStatusCode.NotFound;
            var body = string.Empty;
            if (context.Request.HttpMethod == "GET" && path == "/api/videocall/liveswitch/configuration")
            {
                status = HttpStatusCode.OK;
                body = "{\"applicationId\":\"app-1\",\"gatewayUrl\":\"http://127.0.0.1:9/sync\"}";
            }
            else if (context.Request.HttpMethod == "POST" && path == "/api/videocall/liveswitch/token")
            {
                using var reader = new StreamReader(context.Request.InputStream);
                TokenRequests.Add(await reader.ReadToEndAsync());
                status = TokenStatus;
                body = "{\"registerToken\":\"token-1\"}";
            }
            context.Response.StatusCode = (int)status;
            var bytes = Encoding.UTF8.GetBytes(body);
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        }
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public Task<string> GetAuthTokenAsync() => Task.FromResult("auth-1");

    public string GetVideoCallBaseUrl() => BaseUrl;

    public Task<HcpDetails> GetHcpDetailsAsync() => Task.FromResult(new HcpDetails { Name = "Dr. Test" });

    public string GetLocalizedString(string localizationKey, params string[] args) => localizationKey;

    public VideoCallBleModel GetVideoCallBleModel() => BleModel;

    public void ShowDialogBox(string title, string message, string accept, string cancel = "", Action acceptCallback = null)
    {
        Dialogs.Add(title);
        DialogAccept = acceptCallback;
    }

    public bool IsDialogBoxShown() => DialogAccept != null;

    public void CloseDialogBox() => DialogAccept = null;

    public Task TrackEvent(DataTrackingContext dataTrackingContext, Component.Contracts.Models.DataTrackingEvent dataTrackingEvent)
    {
        lock (Tracked)
        {
            Tracked.AddRange(dataTrackingEvent.Fields.Select(field => (field.Key, field.Value)));
        }
        return Task.CompletedTask;
    }

    public Task SendDataToRemote(bool forceSend) => Task.CompletedTask;

    public Task<PermissionStatus> GetPermissionStatusAsync(PermissionType permissionType, CancellationToken cancellationToken)
        => Task.FromResult(Permissions.TryGetValue(permissionType, out var permission) ? permission.Status : PermissionStatus.Granted);

    public Task<Permission> RequestPermissionAsync(PermissionType permissionType, CancellationToken cancellationToken)
        => Task.FromResult(Permissions.TryGetValue(permissionType, out var permission) ? permission : new Permission(permissionType, PermissionStatus.Granted));

    public Task<Tuple<PermissionStatus, Type>?> CheckPermissionStatus() => RequestPermission();

    public Task<Tuple<PermissionStatus, Type>?> RequestPermission() => Task.FromResult(Tuple.Create(BluetoothStatus, typeof(object)));

    public int GoToSettingsRequestCode => 32;

    public void GoToPlatformPermmsionSettings() => SettingsOpened++;

    public void Dispose()
    {
        _backend.Stop();
        _backend.Close();
        _app.Dispose();
    }
}
