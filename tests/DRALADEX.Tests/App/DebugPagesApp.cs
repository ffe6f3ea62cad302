using Component.AudioVideoCall.Services.Utilities;
using Component.Contracts;
using Component.Core.MAUI.Services;
using Component.Core.Services;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidConnection.Tests;
using Component.HearingAidSimulation.Tests.App;
using DRALADEX.Core.DebugPages;
using DRALADEX.Core.Services.Utilities;
using DRALADEX.Core.Services.VideoCall;
using DryIoc;
using Maui.Essentials.Host;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;
using Plugin.LocalNotification;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Logger;
using SQLite;
using Telecare.Tests;

namespace DRALADEX.Tests.App;

/// <summary>
/// The app's container with the debug pages added as the start adds them (AddDebugPages and their routes),
/// the SDK's log services, the core services and in-test stand-ins for the platform.
/// </summary>
internal sealed class DebugPagesApp : IDisposable
{
    private readonly TestApp _app;
    private readonly SQLiteAsyncConnection _connection;

    public DebugPagesApp()
    {
        DispatcherProvider.SetCurrent(new InlineDispatcher());
        Root = Directory.CreateTempSubdirectory("draladex-").FullName;
        _connection = new SQLiteAsyncConnection(Path.Combine(Root, "app.db"));
        _app = new TestApp(services =>
        {
            services.AddDebugPages();
            services.AddSingleton<RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystemFactory, AcousticHearingSystemFactory>();
            services.AddSingleton<IDatabaseStorageService>(new DatabaseStorageService(_connection));
            services.AddSingleton<ILogHelper, LogHelper>();
            services.AddSingleton<ILogEntryConfigurator>(Configurator);
            services.AddSingleton<IDateTimeProvider, DateTimeProvider>();
            services.AddSingleton<ITaskService, TaskService>();
            services.AddSingleton<IFileStorageService, FileStorageService>();
            services.AddSingleton<IFileSystem>(new HostFileSystem(Root, Root));
            services.AddSingleton<IShare>(Share);
            services.AddSingleton<DRALADEX.Core.DebugPages.Contracts.IFakeHearingAidsGlue>(Glue);
            services.AddSingleton<IViewRepository, ViewRepository>();
            services.AddSingleton<INotificationService>(Notifications);
            services.AddSingleton<ILocalNotificationService, PluginLocalNotificationService>();
            services.AddSingleton<ILocalNotificationManager, LocalNotificationManager>();
        });
        Container.Resolve<IViewRepository>().RegisterDebugPages().GetAwaiter().GetResult();
    }

    public IContainer Container => _app.Container;

    public string Root { get; }

    public LogEntryConfigurator Configurator { get; } = new();

    public RecordingShare Share { get; } = new();

    public RecordingFakeHearingAidsGlue Glue { get; } = new();

    public LocalNotificationCenter Notifications { get; } = new() { UserGrantsPermission = true };

    public InMemoryConfigurationService Configuration => _app.Configuration;

    /// <summary>
    /// Resolves on the calling thread, given a synchronization context as the app's UI thread has one.
    /// </summary>
    public T Resolve<T>()
    {
        if (SynchronizationContext.Current is null)
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
        }

        return Container.Resolve<T>();
    }

    /// <summary>
    /// Publishes the fake and connects it as the app's hearing system.
    /// </summary>
    public async Task<IHearingSystem> ConnectAsync()
    {
        var hearingSystem = await _app.MakeFakesAvailableAsync();
        await Resolve<IHearingSystemProvider>().SelectAsync(hearingSystem, CancellationToken.None);
        return hearingSystem;
    }

    public void Dispose()
    {
        _app.Dispose();
        _connection.CloseAsync().Wait();
        Directory.Delete(Root, true);
    }
}
