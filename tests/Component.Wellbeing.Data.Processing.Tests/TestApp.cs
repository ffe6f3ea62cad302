using Component.Contracts;
using Component.Core.Services;
using Microsoft.Extensions.DependencyInjection;
using Component.Wellbeing.Data.DeviceReadout.Tests;
using SQLite;
using ProcessingStartup = Component.Wellbeing.Data.Processing.Startup;

namespace Component.Wellbeing.Data.Processing.Tests;

/// <summary>
/// The services as the processing Startup registers them, with the core services, a SQLite
/// database in a temporary file and the configuration in memory.
/// </summary>
internal sealed class TestApp : IDisposable
{
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"wellbeing-{Guid.NewGuid()}.db");
    private readonly SQLiteConnection _connection;

    public TestApp()
    {
        _connection = new SQLiteConnection(_databasePath);
        var services = new ServiceCollection().AddLogging();
        ProcessingStartup.ConfigureServices(services);
        services.AddSingleton(_connection);
        services.AddSingleton<IConfigurationService>(Configuration);
        services.AddSingleton<ITaskService, TaskService>();
        services.AddSingleton<ITimerFactory, TimerFactory>();
        services.AddSingleton<IDateTimeProvider, DateTimeProvider>();
        Services = services.BuildServiceProvider();
    }

    public ServiceProvider Services { get; }

    public InMemoryConfigurationService Configuration { get; } = new();

    public T Get<T>() => Services.GetRequiredService<T>();

    public void Dispose()
    {
        Services.Dispose();
        _connection.Dispose();
        File.Delete(_databasePath);
    }
}
