/*
 * Publishes the text shown for the most recent wellbeing data sync and keeps it current. The
 * cached text in _lastSyncDate is written in three ways. When a data readout starts, it becomes a
 * localized updating message and the in-progress flag is raised. When a readout ends, the
 * humanized date is recomputed from configuration and the flag is cleared. When a configuration
 * change carries a new fit-package time, that time is humanized directly. Each path that updates
 * the cache raises DataUpdateChanged. Separately, a repeating one-minute timer raises
 * LastSyncChanged with GetLatestSyncValue, so relative wording keeps advancing without new data.
 */
using Component.Contracts;
using Component.Contracts.Models;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.Models;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Services;
using Component.Wellbeing.Contracts.Models.WellbeingEventArgs;
using System.Timers;

namespace Component.Wellbeing.ActiveHealth.Services;

public class DataUpdatingInformationService : IDataUpdatingInformationService
{
    private readonly IDataReadoutLifecycle _dataReadoutLifecycle;
    private readonly IConfigurationService _configurationService;
    private readonly IPopupNavigationService _popupNavigationService;
    private readonly ILocalizationService _localizationService;
    private readonly IHumanizer _humanizer;
    /// <summary>
    /// Holds either the localized updating message or a humanized date; it is null until the first
    /// readout or configuration event.
    /// </summary>
    private string _lastSyncDate;
    /// <summary>
    /// True from readout start until the end handler has finished awaiting the new date, so callers
    /// see the updating message for that whole span.
    /// </summary>
    private bool _isDataReadoutInProgress;

    /// <summary>
    /// Timer period in milliseconds: 60000 ms is one minute.
    /// </summary>
    private const int LastSyncTimerPollingInterval = 60000;

    public event EventHandler<DataUpdateChangedEventArgs> DataUpdateChanged;
    public event EventHandler<LastSyncChangedEventArgs> LastSyncChanged;

    public DataUpdatingInformationService(IDataReadoutLifecycle dataReadoutLifecycle, IConfigurationService configurationService, IPopupNavigationService popupNavigationService, ILocalizationService localizationService, IHumanizer humanizer, ITimerFactory timerFactory)
    {
        _dataReadoutLifecycle = dataReadoutLifecycle;
        _configurationService = configurationService;
        _popupNavigationService = popupNavigationService;
        _localizationService = localizationService;
        _humanizer = humanizer;
        _configurationService.ConfigurationChanged += OnConfigurationChanged;
        // The timer comes from the factory and is configured and started here, so ticks begin as
        // soon as the service is constructed.
        SetLastSyncTimer(timerFactory.GetTimer());
        SubscribeOnDataReadoutLifecycleEvents();
    }

    private void SubscribeOnDataReadoutLifecycleEvents()
    {
        _dataReadoutLifecycle.DataReadoutStarted += OnDataReadoutStarted;
        _dataReadoutLifecycle.DataReadoutEnded += OnDataReadoutEnded;
    }

    private void OnDataReadoutStarted(object sender, DataReadoutStartedEventArgs e)
    {
        var reason = _localizationService.GetLocalizedString("Wellbeing_Updating");
        _lastSyncDate = reason;
        _isDataReadoutInProgress = true;
        DataUpdateChanged?.Invoke(this, new DataUpdateChangedEventArgs(_lastSyncDate));
    }

    private async void OnDataReadoutEnded(object sender, EventArgs e)
    {
        // The flag is cleared only after the await completes, so a timer tick during the lookup
        // still returns the updating message.
        _lastSyncDate = await GetHumanizedLastSyncDate();
        _isDataReadoutInProgress = false;
        DataUpdateChanged?.Invoke(this, new DataUpdateChangedEventArgs(_lastSyncDate));
    }

    private void OnConfigurationChanged(object sender, ConfigurationChangedEventArgs args)
    {
        if (args.TryGetValue(Wellbeing.Contracts.ConfigurationKeys.LatestFitPackageReceived, out DateTime latestReceivedFitPackageDateTime))
        {
            _lastSyncDate = _humanizer.HumanizeDate(latestReceivedFitPackageDateTime);
            DataUpdateChanged?.Invoke(this, new DataUpdateChangedEventArgs(_lastSyncDate));
        }
    }

    private void SetLastSyncTimer(Component.Contracts.ITimer timer)
    {
        timer.Interval = LastSyncTimerPollingInterval;
        // AutoReset keeps the timer firing every interval instead of only once.
        timer.AutoReset = true;
        timer.Elapsed += OnTimerElapsed;
        timer.Start();
    }

    private async void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
        var lastSyncDate = await GetLatestSyncValue();
        LastSyncChanged?.Invoke(this, new LastSyncChangedEventArgs(lastSyncDate));
    }

    public async Task<string> GetLatestSyncValue()
    {
        var currentHumanizedDate = await GetHumanizedLastSyncDate();
        // Before any event the cache is null. In that case, and whenever no readout is running,
        // the freshly computed date is returned, so the cached value only wins during a readout.
        if (_lastSyncDate == null)
        {
            return currentHumanizedDate;
        }
        return _isDataReadoutInProgress ? _lastSyncDate : currentHumanizedDate;
    }

    public async Task ShowDataUpdateInformationPopup()
    {
        await _popupNavigationService.ShowPopupAsync("/wellbeing.activehealth/dataupdatepopup");
    }

    private async Task<string> GetHumanizedLastSyncDate()
    {
        var dateToHumanize = await _configurationService.GetConfiguration<DateTime>(Wellbeing.Contracts.ConfigurationKeys.LatestFitPackageReceived);
        return _humanizer.HumanizeDate(dateToHumanize);
    }

    public bool IsDataReadoutInProgress()
    {
        return _isDataReadoutInProgress;
    }
}
