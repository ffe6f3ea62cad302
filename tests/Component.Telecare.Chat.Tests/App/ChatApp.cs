using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Tests.App;
using Component.Http.Abstractions;
using Component.Http.Services;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.AsyncRemoteFitting.Tests.App;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Telecare.Core.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using SQLite;
using ChatStartup = Component.Telecare.Chat.Startup;

namespace Component.Telecare.Chat.Tests.App;

/// <summary>
/// The chat registered as its Startup does, its database in a temporary file, the backend inside
/// the test and the app's own services recorded.
/// </summary>
internal sealed class ChatApp : IDisposable
{
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"chat-{Guid.NewGuid()}.db");
    private readonly ServiceProvider _provider;
    private readonly SQLiteAsyncConnection _connection;

    public ChatApp()
    {
        _connection = new SQLiteAsyncConnection(_databasePath);
        var services = new ServiceCollection().AddLogging();
        ChatStartup.ConfigureServices(services);
        services.AddSingleton(_connection);
        services.AddSingleton<IHttpManager>(new HttpManager(new HttpClient(Backend)));
        services.AddSingleton<ISerializationService, SerializationService>();
        services.AddSingleton<IConfigurationService>(Configuration);
        services.AddSingleton<IUiThreadService, ImmediateUiThreadService>();
        services.AddSingleton<Microsoft.Maui.Devices.IDeviceInfo>(new Maui.Essentials.Host.HostDeviceInfo());
        foreach (var type in typeof(ChatHost).GetInterfaces())
        {
            services.AddSingleton(type, Host);
        }

        _provider = services.BuildServiceProvider();
    }

    public FakeBackend Backend { get; } = new();

    public ChatHost Host { get; } = new();

    public InMemoryConfigurationService Configuration { get; } = new();

    public T Resolve<T>() => _provider.GetRequiredService<T>();

    public void Dispose()
    {
        _provider.Dispose();
        _connection.CloseAsync().Wait();
        File.Delete(_databasePath);
    }
}
