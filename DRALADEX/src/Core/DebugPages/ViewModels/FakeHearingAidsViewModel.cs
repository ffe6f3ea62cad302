/*
 * Backs the debug page for simulated hearing systems. A toggle makes fake systems available or
 * unavailable through the repository, and the choice is stored in configuration. Pickers and
 * commands rewrite the brand or platform stored on every discovered hearing aid in the database. A
 * text box runs a raw SQL statement and shows the serialized result, and a command opens the setup
 * screen. IsBusy and ProgressMessage are set around each long step so the page can show progress.
 * When the active BLE system is already a fake, a control view model is created for it.
 */
using System.Collections.Generic;
using System.Linq;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Persistency.Core;
using Component.HearingAidSimulation.Persistency.Entities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DRALADEX.Core.DebugPages.Contracts;
using DRALADEX.Navigation.MVVM;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Serialization;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using static DRALADEX.Core.DebugPages.Contracts.ConfigurationKeys;
using static RENBEVIA.Foundation.TaskExtension.Tasks;

namespace DRALADEX.Core.DebugPages.ViewModels
{
    public partial class FakeHearingAidsViewModel : PropertyChangedHandlerBase
    {
        private readonly IFakeHearingSystemRepository _fakeHearingSystemRepository;
        private readonly IConfigurationService _configurationService;
        private readonly IFakeHearingAidsGlue _glue;
        private readonly IDatabaseFacade _database;
        private readonly ISqlDatabaseAccess _sqlAccess;

        private bool _fakeHearingSystemAvailable;
        
        [ObservableProperty]
        private string _selectedBrand;
        
        [ObservableProperty]
        private string _selectedPlatform;
        
        [ObservableProperty]
        private string _sqlQuery;
        
        [ObservableProperty]
        private string _sqlResult;

        [ObservableProperty]
        private bool _isBusy;
        
        [ObservableProperty]
        private string _progressMessage;

        /// <summary>
        /// Changes also raise FakeHearingSystemNotConnected, which is computed from this field.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(FakeHearingSystemNotConnected))]
        private bool _hasFakeHearingSystem;
        
        public FakeHearingAidControlViewModel HearingAidControl { get; }
        
        public bool FakeHearingSystemAvailable
        {
            get => _fakeHearingSystemAvailable;
            set
            {
                // Only a real change starts the update. The update is started without being
                // awaited, so the setter returns at once while IsBusy covers the work.
                var valueChanged = SetProperty(ref _fakeHearingSystemAvailable, value);
                if (valueChanged)
                {
                    UpdateFakesAvailability().AsFireAndForget();
                }
            }
        } 
        
        public bool FakeHearingSystemNotConnected => !HasFakeHearingSystem;

        public IEnumerable<string> AllBrands { get; }
        public IEnumerable<string> AllPlatforms { get; }
        
        public IAsyncCommand NavigateToSetupPageCommand { get;  }
        
        public FakeHearingAidsViewModel(
            IFakeHearingSystemRepository fakeHearingSystemRepository,
            IConfigurationService configurationService,
            IBleHearingSystemProvider bleHearingSystemProvider,
            IFakeHearingAidsGlue glue,
            IDatabaseFacade database,
            ISqlDatabaseAccess sqlAccess,
            Func<FakeHearingAidControlViewModel> simulationControlFactory)
        {
            _fakeHearingSystemRepository = fakeHearingSystemRepository;
            _configurationService = configurationService;
            _glue = glue;
            _database = database;
            _sqlAccess = sqlAccess;
            // This assigns the field, not the property, so the initial state does not start
            // UpdateFakesAvailability. The ?. and == true make a null list count as unavailable.
            _fakeHearingSystemAvailable = FakeHearingSystems.FakeBleHearingSystems?.Any() == true;
            // This value is shown until FindDefaultHaBrand completes and is then replaced with its
            // result.
            SelectedBrand = Brand.BelmerexMore.ToString();

            // The continuation runs on the captured synchronization context, so SelectedBrand is
            // set on the thread that built the view model. If the lookup failed, t.Result throws
            // inside the continuation and the default brand stays.
            _ = _glue
                .FindDefaultHaBrand()
                .ContinueWith(t => SelectedBrand = t.Result.ToString(), TaskScheduler.FromCurrentSynchronizationContext());
            
            HasFakeHearingSystem = bleHearingSystemProvider.BleHearingSystem is IFakeBleHearingSystem;
            NavigateToSetupPageCommand = new AsyncCommand(_ => NavigateToSetupScreenAsync());
            AllBrands = GetEnumOptions<Brand>();
            AllPlatforms = GetEnumOptions<Platform>();

            if (HasFakeHearingSystem)
            {
                HearingAidControl = simulationControlFactory();
            }

            SqlQuery = string.Empty;
        }

        private async Task NavigateToSetupScreenAsync()
        {
            IsBusy = true;
            ProgressMessage = "Navigating to Discovered Devices Page...";
            // Yielding lets the busy indicator and message be shown before the navigation work
            // begins.
            await Task.Yield();
            
            await _glue.NavigateToSetupScreen();

            IsBusy = false;
        }

        /// <summary>
        /// Returns the member names sorted alphabetically rather than in declaration order.
        /// </summary>
        private static string[] GetEnumOptions<TEnum>() where TEnum : struct, Enum
        {
            return Enum
                .GetValues<TEnum>()
                .Select(x => x.ToString())
                .OrderBy(x => x)
                .ToArray();
        }

        /// <summary>
        /// Reads the field already updated by the FakeHearingSystemAvailable setter. The
        /// configuration is saved only after the repository call finishes and IsBusy is cleared.
        /// </summary>
        private async Task UpdateFakesAvailability()
        {
            IsBusy = true;
            ProgressMessage = _fakeHearingSystemAvailable
                ? "Making fake hearing systems available..."
                : "Making fake hearing systems unavailable...";
            await Task.Yield();
            
            if (_fakeHearingSystemAvailable)
            {
                await _fakeHearingSystemRepository.MakeFakesAvailable(CancellationToken.None);
            }
            else
            {
                // MakeFakesUnavailable is synchronous, unlike MakeFakesAvailable.
                _fakeHearingSystemRepository.MakeFakesUnavailable();
            }

            IsBusy = false;
            await _configurationService.SetConfiguration(FakeHearingSystemEnabled, _fakeHearingSystemAvailable);
        }

        /// <summary>
        /// With AllowConcurrentExecutions = false, the generated UpdateHearingSystemBrandsCommand
        /// cannot execute while a run is still in progress.
        /// </summary>
        [RelayCommand(AllowConcurrentExecutions = false)]
        private async Task UpdateHearingSystemBrands()
        {
            // An empty or unknown SelectedBrand shows an error and changes nothing. Enum.TryParse
            // also accepts numeric strings such as "0".
            if(!Enum.TryParse(SelectedBrand, out Brand selectedBrand))
            {
                await _glue.ShowNotification("Error", "Could nor parse brand");
                return;
            }
            
            IsBusy = true;
            ProgressMessage = "Configuring simulation environment...";
            await Task.Yield();
            
            // The simulation is configured before the entities are read and rewritten.
            await _glue.ConfigureSimulation();
            
            var allInfos = await _database.AllAsync<DiscoveryInformationEntity>();

            // Every stored DiscoveryInformationEntity gets the same brand, with one update call
            // per row. With no rows the loop does nothing and the notice reports 0 hearing aid(s).
            foreach (var discoveryInformationEntity in allInfos)
            {
                discoveryInformationEntity.Brand = selectedBrand;
                await _database.UpdateAsync(discoveryInformationEntity);
            }

            IsBusy = false;
            await _glue.ShowNotification("Success", $"Set the brand to {selectedBrand} on {allInfos.Count} hearing aid(s)");
        }
        
        /// <summary>
        /// This mirrors the brand command, but for PlatformEntity rows. The count in the notice is
        /// the number of PlatformEntity rows updated.
        /// </summary>
        [RelayCommand(AllowConcurrentExecutions = false)]
        private async Task UpdateHearingSystemPlatforms()
        {
            // SelectedPlatform starts unset, so running this before a pick shows the error.
            if(!Enum.TryParse(SelectedPlatform, out Platform selectedPlatform))
            {
                await _glue.ShowNotification("Error", "Could nor parse platform");
                return;
            }
            
            IsBusy = true;
            ProgressMessage = "Configuring simulation environment...";
            await Task.Yield();
            
            await _glue.ConfigureSimulation();
            
            var allInfos = await _database.AllAsync<PlatformEntity>();

            foreach (var platformEntity in allInfos)
            {
                platformEntity.Platform = selectedPlatform;
                await _database.UpdateAsync(platformEntity);
            }

            IsBusy = false;
            await _glue.ShowNotification("Success", $"Set the platform to {selectedPlatform} on {allInfos.Count} hearing aid(s)");
        }
        
        /// <summary>
        /// The toolkit drops the Async suffix, so the generated command is ExecuteSqlCommand,
        /// taking an object parameter.
        /// </summary>
        [RelayCommand]
        private async Task ExecuteSqlAsync(object b)
        {
            // Runs whatever text is in SqlQuery and replaces SqlResult with the serialized result
            // of the statement.
            SqlResult = (await _sqlAccess.ExecuteStatementAsync(SqlQuery)).Serialize();
        }
    }
}
