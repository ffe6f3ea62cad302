using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Services;
using Component.DigitalAssistant.Chat;
using Component.DigitalAssistant.Facade;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Component.DigitalAssistant.Services;
using Component.DigitalAssistant.ViewModel;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using Environment = Component.Contracts.Models.Environment;

namespace Component.DigitalAssistant.Tests;

/// <summary>
/// The assistant's services as one app would hold them, on the shared simulated hearing system, with
/// the host's services and the backends kept in memory. The dialog backend answers with
/// <see cref="Backend"/>. The assistant's services are the component's own registrations; the chat's view
/// is the app's view model: Evvidor's wizard, or the chat of the other brands.
/// </summary>
public sealed class DigitalAssistantApp : IBleHearingSystemProvider, IConfigurationService, ILocalizationService,
    IUiThreadService, IFeatureTrackingService, INavigationService, IApplicationVersionService, IDateTimeProvider,
    IEnvironmentHandler, IDigitalAssistantClientAdapter, IDialogGraphService, ICloudPersistencyService,
    ISyncInteractionService, INoSolutionHandler, IMlBackendService, IDigitalAssistantConsentAdapter, IDigitalAssistantPopupHelper,
    IConnectionStateProvider
{
    private readonly IServiceProvider _services;

    public DigitalAssistantApp(SimulatedHearingSystem simulation, bool isEvvidor = false)
    {
        BleHearingSystem = simulation.HearingSystem;
        var services = new ServiceCollection().AddLogging();
        foreach (var host in GetType().GetInterfaces())
        {
            services.AddSingleton(host, this);
        }

        services.AddSingleton<ILoggerProvider>(NullLoggerProvider.Instance);
        services.AddSingleton<ITaskService, TaskService>();
        Startup.ConfigureServices(services, _ => isEvvidor ? AppRecord.Evvidor : AppRecord.Resound);
        if (isEvvidor)
        {
            services.AddSingleton<IChatContentHandler, WizardContentHandler>();
        }
        else
        {
            services.AddSingleton<IChatContentHandler, ChatContentHandler>();
        }
        _services = services.BuildServiceProvider();
    }

    public T Get<T>() => _services.GetRequiredService<T>();

    /// <summary>
    /// The dialog: a greeting, the hearing-aid node with two complaints; "too loud" lowers the
    /// natural focus strength and asks for a rating, "own voice" asks about the situation.
    /// </summary>
    public static DialogGraph Graph() => new()
    {
        StandardNodeTexts = new StandardNodeTexts { RevertChanges = "Your original settings are back." },
        DialogRoot = new DigitalAssistantNode
        {
            Message = "Hi, I am your assistant.",
            Children =
            {
                new DigitalAssistantNode
                {
                    Name = "HearingAid", Message = "What bothers you?",
                    Children =
                    {
                        new DigitalAssistantNode
                        {
                            Name = "Solution", SelectionText = "Sounds are too loud",
                            Solution = new ActorSettings { NaturalFocusStrength = "Step02" },
                            State = { ["ProcessingTitle"] = "Adjusting", ["ProcessedText"] = "Natural focus lowered" },
                            Children =
                            {
                                new DigitalAssistantNode
                                {
                                    Name = "Rating", Message = "Did that help?",
                                    Children =
                                    {
                                        new DigitalAssistantNode { Name = "Better", SelectionText = "Better", Message = "Glad to hear." },
                                        new DigitalAssistantNode { Name = "Worse", SelectionText = "Worse", Message = "Let us try something else." }
                                    }
                                }
                            }
                        },
                        new DigitalAssistantNode
                        {
                            Name = "OwnVoice", SelectionText = "My own voice sounds odd", Message = "Where does it happen?",
                            Children =
                            {
                                new DigitalAssistantNode { Name = "Home", SelectionText = "At home" },
                                new DigitalAssistantNode { Name = "Outside", SelectionText = "Outside" }
                            }
                        }
                    }
                }
            }
        }
    };

    public Func<DialogGraph> Backend { get; set; } = Graph;
    public Dictionary<string, object> Configuration { get; } = new();
    public Dictionary<string, OriginalFittingSetting> CloudFittings { get; } = new();
    public List<DataTrackingEvent> TrackedEvents { get; } = new();
    public List<PendingChangesType> PendingChanges { get; } = new();
    public List<string> MenuOptions { get; private set; }
    public Func<int, Task> MenuSelection { get; private set; }
    public bool AlertAnswer { get; set; } = true;

    public IHearingSystem BleHearingSystem { get; }
    public event EventHandler<BleHearingSystemChangedEventArgs> BleHearingSystemChanged;

    public ConnectionState ConnectionState { get; private set; }
    public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;

    /// <summary>
    /// The hearing aids report that they are connected.
    /// </summary>
    public void Connect()
    {
        ConnectionState = ConnectionState.Connected;
        ConnectionStateChanged?.Invoke(this, new ConnectionStateEventArgs(ConnectionState));
    }

    public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;
    public Task<T> GetConfiguration<T>(ConfigurationKey<T> key) =>
        Task.FromResult(Configuration.TryGetValue(key.Id, out var value) ? (T)value : key.DefaultValue);
    public Task SetConfiguration<T>(ConfigurationKey<T> key, T value)
    {
        Configuration[key.Id] = value;
        return Task.CompletedTask;
    }
    public Task<bool> ContainsConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(Configuration.ContainsKey(key.Id));
    public Task DeleteConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(Configuration.Remove(key.Id));

    public string GetLocalizedString(string key) => key;
    public string GetLocalizedStringByExplicitCultureInfo(System.Globalization.CultureInfo cultureInfo, string key) => key;
    public Task ExecuteOnUiThread(Action action)
    {
        action();
        return Task.CompletedTask;
    }

    public Task TrackEvent(DataTrackingContext dataTrackingContext, DataTrackingEvent dataTrackingEvent)
    {
        lock (TrackedEvents) TrackedEvents.Add(dataTrackingEvent);
        return Task.CompletedTask;
    }
    public Task SendDataToRemote(bool forceSend) => Task.CompletedTask;

    public Task NavigateAsync(string viewPath, INavigationParameters parameters = null) => Task.CompletedTask;
    public Task GoBackAsync() => Task.CompletedTask;
    public Task<bool> IsPageOnNavigationStack(string viewPath) => Task.FromResult(false);
    public Task GoBackToPageAsync(string viewPath, INavigationParameters parameters = null) => Task.CompletedTask;
    public Task SetRootView(string viewPath, INavigationParameters parameters = null) => Task.CompletedTask;
    public Task PopToRootAsync() => Task.CompletedTask;

    public Version CurrentVersion { get; } = new(3, 1);
    public DateTime Now => DateTime.Now;
    public DateTime UtcNow => DateTime.UtcNow;
    public Task<Environment> GetCurrentEnvironment() => Task.FromResult(Environment.Unknown);
    public Task SwitchEnvironment(Environment environment) => Task.CompletedTask;

    public string Language => "en";
    public void SetIsLoading(bool isLoading) { }
    public void OpenUri(string uri) { }
    public void ShowActionAlert(List<string> options, Func<int, Task> onSelection, string title)
    {
        MenuOptions = options;
        MenuSelection = onSelection;
    }
    public Task<bool> CreateAlert(string message, string title, string accept, string cancel) => Task.FromResult(AlertAnswer);
    public Task<bool> CreateAlertWithIcon(string message, string title, string accept, string cancel, string icon) => Task.FromResult(AlertAnswer);
    public Task ShowActionAlertWithMenuIcons(List<SettingsMenuRowItem> items, Func<int, Task> onSelection, string title) => Task.CompletedTask;
    public Task NavigateToConsentManagementPage() => Task.CompletedTask;
    public Task GetContextInformationOfDA() => Get<DigitalAssistantGetContextInformationViewModel>().GetDigitalAssistantContextInformation();

    public Task<DialogGraph> GetDigitalAssistantRootNode(DigitalAssistantNodeRequestModel request) => Task.FromResult(Backend());

    public Task StoreOriginalFittingSetting(string digitalAssistantGuid, OriginalFittingSetting originalFittingSetting)
    {
        CloudFittings[digitalAssistantGuid] = originalFittingSetting;
        return Task.CompletedTask;
    }
    public Task<OriginalFittingSetting> GetOriginalFittingSetting(string digitalAssistantGuid) =>
        Task.FromResult(CloudFittings.GetValueOrDefault(digitalAssistantGuid));
    public Task StoreChatbotBackendState(string digitalAssistantGuid, object backendState) => Task.CompletedTask;
    public Task<object> GetChatbotBackendState(string digitalAssistantGuid) => Task.FromResult<object>(null);

    public Task AddInteraction(PendingChangesType pendingChangesType)
    {
        PendingChanges.Add(pendingChangesType);
        return Task.CompletedTask;
    }
}
