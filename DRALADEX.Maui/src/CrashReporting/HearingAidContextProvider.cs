/*
 * Keeps one hearing-aid context object for crash reports current. The constructor fills it from
 * stored pairing and device records and subscribes to hearing-system changes. When a system
 * connects, the handler stores each side's device details and then refreshes the context: it
 * re-reads the stored values and queries the system for platform, firmware and ruleset versions,
 * plus identifiers and family names from discovery data. Binaural systems are read on both sides,
 * monaural ones only on the master side. The object is only ever mutated, so a holder such as the
 * crash report service sees later updates.
 */
using DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

namespace DRALADEX.Maui.CrashReporting;

public class HearingAidContextProvider : IHearingAidContextProvider
{
    /// <summary>
    /// Assigned only in the constructor, and every refresh writes into this same instance. A reader
    /// can therefore see a mix of old and new values while a refresh is running.
    /// </summary>
    public IHearingAidContext HearingAidContext { get; private set; }
    private readonly IDeviceInformationManager _deviceInformationManager;
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly IFoundationConfigurationManager _foundationConfigurationManager;
    private readonly IHiPlatformService _hiPlatformService;
    private readonly ILogger<HearingAidContextProvider> _logger;

    public HearingAidContextProvider(IDeviceInformationManager deviceInformationManager,
        IHearingSystemProvider hearingSystemProvider,
        IFoundationConfigurationManager foundationConfigurationManager,
        IHiPlatformService hiPlatformService,
        ILogger<HearingAidContextProvider> logger)
    {
        _deviceInformationManager = deviceInformationManager;
        _hearingSystemProvider = hearingSystemProvider;
        _foundationConfigurationManager = foundationConfigurationManager;
        _hiPlatformService = hiPlatformService;
        _logger = logger;
        _hearingSystemProvider.BleHearingSystemChanged += OnBleHearingSystemChanged;
        HearingAidContext = new HearingAidContext();
        // The first fill uses stored records only, so until a system connects, the platform,
        // firmware, ruleset, identifier and family fields stay unset.
        InitializeHearingAidContext();
    }

    /// <summary>
    /// Records the device information of each side of a newly connected hearing system, then reads
    /// its context; a failed read is logged and leaves the connection as it is.
    /// </summary>
    private async void OnBleHearingSystemChanged(object sender, BleHearingSystemChangedEventArgs e)
    {
        // A null new system, such as after a disconnect, returns without touching the context, so
        // the last values stay in place.
        if (e.NewHearingSystem is not { } hearingSystem)
        {
            return;
        }

        try
        {
            // Off the main thread, since the platform check waits for its read.
            await Task.Run(async () =>
            {
                var devices = new List<DeviceInfoTable>();
                // Adds one row per side in Sides, so a monaural system stores a single row; each
                // side's model number and brand are awaited in turn.
                foreach (var side in hearingSystem.Sides)
                {
                    devices.Add(new DeviceInfoTable
                    {
                        Side = side,
                        SerialNumber = hearingSystem.DiscoveryInformation().GetSerialNumber(side),
                        ModelNumber = await hearingSystem.GetExtension<IModelNumberExtension>().GetAsync(side),
                        ManufacturerName = (await hearingSystem.DiscoveryInformation().GetBrandAsync(side)).ToString()
                    });
                }

                // Must run before the refresh, because InitializeHearingAidContext reads the
                // serial, model and manufacturer back from this manager; in the other order, the
                // context would keep the previous system's values.
                _deviceInformationManager.Store(devices);
                await InitializeHearingAidContextAsync();
            });
        }
        catch (Exception exception)
        {
            // The handler is async void, so an exception escaping it would not reach the code
            // raising the event; catching here turns a failed read into a log entry.
            _logger.LogError(exception, "Unable to read the context of the connected hearing system");
        }
    }

    /// <summary>
    /// Reloads the stored values first, then reads over the connection. A system that is neither
    /// binaural nor monaural gets only the stored values.
    /// </summary>
    public async Task InitializeHearingAidContextAsync()
    {
        InitializeHearingAidContext();
        var hearingSystem = _hearingSystemProvider.BleHearingSystem;
        if (_hearingSystemProvider.IsBinaural)
        {
            // All reads start together, and each continuation writes its own property. If a read
            // fails, t.Result rethrows inside its continuation, so WhenAll throws and the
            // identifier and family lines below are skipped.
            var bleDetailTasks = new List<Task>()
            {
                hearingSystem.Platform()
                    .GetAsync(Side.Left)
                    .AsTask()
                    .ContinueWith(t => HearingAidContext.PlatformLeft = t.Result.ToString()),
                hearingSystem.Platform()
                    .GetAsync(Side.Right)
                    .AsTask()
                    .ContinueWith(t => HearingAidContext.PlatformRight = t.Result.ToString()),
                hearingSystem.FirmwareVersion()
                    .GetAsync(Side.Left)
                    .AsTask()
                    .ContinueWith(t => HearingAidContext.FirmwareVersionLeft = t.Result),
                hearingSystem.FirmwareVersion()
                    .GetAsync(Side.Right)
                    .AsTask()
                    .ContinueWith(t => HearingAidContext.FirmwareVersionRight = t.Result)
            };
            // Ruleset versions are read only when this check passes; otherwise the ruleset fields
            // keep what they held before.
            if (_hiPlatformService.IsPlatformHigherThanD10())
            {
                bleDetailTasks.Add(hearingSystem.RuleSetVersion().GetAsync(Side.Left).AsTask()
                    .ContinueWith(t => HearingAidContext.RulesetVersionLeft = t.Result));
                bleDetailTasks.Add(hearingSystem.RuleSetVersion().GetAsync(Side.Right).AsTask()
                    .ContinueWith(t => HearingAidContext.RulesetVersionRight = t.Result));
            }

            await Task.WhenAll(bleDetailTasks);


            HearingAidContext.UniqueIdLeft = hearingSystem.DiscoveryInformation().GetGuid(Side.Left).ToString();
            HearingAidContext.UniqueIdRight = hearingSystem.DiscoveryInformation().GetGuid(Side.Right).ToString();
            HearingAidContext.FamilyLeft = hearingSystem.DiscoveryInformation().GetName(Side.Left);
            HearingAidContext.FamilyRight = hearingSystem.DiscoveryInformation().GetName(Side.Right);
        }
        else if (_hearingSystemProvider.IsMonaural)
        {
            // A master side that is neither Left nor Right yields an empty list, and WhenAll over
            // it completes at once.
            await Task.WhenAll(InitalizeHearingAidContextForMonorual(hearingSystem));
        }
    }

    /// <summary>
    /// Starts reads for the master side only and sets that side's identifier, family and
    /// MonauralSide before returning the unawaited tasks. The other side's fields are left as they
    /// were.
    /// </summary>
    private List<Task> InitalizeHearingAidContextForMonorual(IHearingSystem hearingSystem)
    {
        var bleDetailTasks = new List<Task>();
        if (_hearingSystemProvider.MasterSide == Side.Left)
        {
            bleDetailTasks.Add(hearingSystem.Platform()
                .GetAsync(Side.Left)
                .AsTask()
                .ContinueWith(t => HearingAidContext.PlatformLeft = t.Result.ToString()));
            bleDetailTasks.Add(hearingSystem.FirmwareVersion()
                .GetAsync(Side.Left)
                .AsTask()
                .ContinueWith(t => HearingAidContext.FirmwareVersionLeft = t.Result));
            bleDetailTasks.Add(hearingSystem.RuleSetVersion()
                .GetAsync(Side.Left)
                .AsTask()
                .ContinueWith(t => HearingAidContext.RulesetVersionLeft = t.Result));
            HearingAidContext.MonauralSide = Side.Left.ToString();
            HearingAidContext.UniqueIdLeft = hearingSystem.DiscoveryInformation().GetGuid(Side.Left).ToString();
            HearingAidContext.FamilyLeft = hearingSystem.DiscoveryInformation().GetName(Side.Left);
        }
        else if (_hearingSystemProvider.MasterSide == Side.Right)
        {
            bleDetailTasks.Add(hearingSystem.Platform()
                .GetAsync(Side.Right)
                .AsTask()
                .ContinueWith(t => HearingAidContext.PlatformRight = t.Result.ToString()));
            bleDetailTasks.Add(hearingSystem.FirmwareVersion()
                .GetAsync(Side.Right)
                .AsTask()
                .ContinueWith(t => HearingAidContext.FirmwareVersionRight = t.Result));
            bleDetailTasks.Add(hearingSystem.RuleSetVersion()
                .GetAsync(Side.Right)
                .AsTask()
                .ContinueWith(t => HearingAidContext.RulesetVersionRight = t.Result));
            HearingAidContext.MonauralSide = Side.Right.ToString();
            HearingAidContext.UniqueIdRight = hearingSystem.DiscoveryInformation().GetGuid(Side.Right).ToString();
            HearingAidContext.FamilyRight = hearingSystem.DiscoveryInformation().GetName(Side.Right);
        }

        return bleDetailTasks;
    }

    /// <summary>
    /// Copies stored values only: the model numbers go into the ModelName fields, and
    /// ConnectedToTelecare is derived from the pairing type. Runs from the constructor and at the
    /// start of each refresh.
    /// </summary>
    private void InitializeHearingAidContext()
    {
        HearingAidContext.PairingType = _foundationConfigurationManager.PairingType;
        HearingAidContext.ConnectedToTelecare = _foundationConfigurationManager.PairingType.IsTelecarePairing();
        HearingAidContext.SerialNumberLeft = _deviceInformationManager.SerialNumberLeft;
        HearingAidContext.SerialNumberRight = _deviceInformationManager.SerialNumberRight;
        HearingAidContext.ModelNameLeft = _deviceInformationManager.ModelNumberLeft;
        HearingAidContext.ModelNameRight = _deviceInformationManager.ModelNumberRight;
        HearingAidContext.ManufacturerName = _deviceInformationManager.ManufacturerName;
    }
}
