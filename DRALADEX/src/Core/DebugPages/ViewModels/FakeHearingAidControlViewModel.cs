/*
 * Backs a debug screen that drives a simulated hearing system. It offers the ConnectionStatus
 * names and fixed battery steps as picker options. Each getter reads the current per-side value
 * from the system the provider holds at that moment, so nothing is cached here. Setters write a
 * pick back only when the device-state or battery extension is the fake implementation. A
 * generated command opens the fake streaming page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Extensions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DRALADEX.Navigation.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using static RENBEVIA.Foundation.Bluetooth.Abstractions.HearingSystemExtensions;

namespace DRALADEX.Core.DebugPages.ViewModels
{
    public partial class FakeHearingAidControlViewModel : ObservableObject
    {
        private const int NumberOfBatteryLevels = 11;
        private const int BatteryLevelStepPercent = 10;
        
        private readonly IBleHearingSystemProvider _hearingSystemProvider;
        private readonly INavigationService _navigationService;

        /// <summary>
        /// This is resolved on each access, so a system swapped into the provider is used by the
        /// next read or write.
        /// </summary>
        private IHearingSystem HearingSystem => _hearingSystemProvider.BleHearingSystem;

        public List<string> ConnectionStatusValues { get; }
        public List<int> BatteryLevelValues { get; }
        
        public FakeHearingAidControlViewModel(IBleHearingSystemProvider hearingSystemProvider, INavigationService navigationService)
        {
            _hearingSystemProvider = hearingSystemProvider;
            _navigationService = navigationService;
            
            // The options are enum names as strings so that UpdateConnectionStatus can parse them
            // back with Enum.Parse.
            ConnectionStatusValues = typeof(ConnectionStatus)
                .GetEnumNames()
                .ToList();

            // Eleven steps of 10 give 0, 10, 20 … 100.
            BatteryLevelValues = 
                Enumerable
                .Range(0, NumberOfBatteryLevels)
                .Select(x=>x * BatteryLevelStepPercent)
                .ToList();
        }

        public string SelectedConnectionStatusLeft
        {
            get => HearingSystem.DeviceState().GetConnectionStatus(Side.Left).ToString();
            set => UpdateConnectionStatus(Side.Left, ReceiverSide.Left, value);
        }

        public string SelectedConnectionStatusRight
        {
            get => HearingSystem.DeviceState().GetConnectionStatus(Side.Right).ToString();
            set => UpdateConnectionStatus(Side.Right, ReceiverSide.Right, value);
        }

        public int SelectedBatteryPercentageLeft
        {
            // Runs the async battery query on the thread pool and waits for its Percentage, so the
            // getter blocks until the reading arrives.
            get => Task.Run(async()=> (await HearingSystem.Battery().GetBatteryLevelAsync(Side.Left)).Percentage).Result;
            set => UpdateBatteryPercentage(ReceiverSide.Left, value);
        }

        public int SelectedBatteryPercentageRight
        {
            get => Task.Run(async()=> (await HearingSystem.Battery().GetBatteryLevelAsync(Side.Right)).Percentage).Result;
            set => UpdateBatteryPercentage(ReceiverSide.Right, value);
        }
        
        private void UpdateConnectionStatus(Side side, ReceiverSide receiverSide, string value)
        {
            var currentStatus = HearingSystem.DeviceState().GetConnectionStatus(side);
            // Enum.Parse throws on a string that is not a ConnectionStatus name; every entry of
            // ConnectionStatusValues parses.
            var valueAsEnum = (ConnectionStatus) System.Enum.Parse(typeof(ConnectionStatus), value);
            // SetProperty compares the live status with the parsed one and returns false when they
            // match. In that case nothing is written to the fake, for example when picking
            // Connected while the side is already Connected.
            if (!SetProperty(ref currentStatus, valueAsEnum, nameof(UpdateConnectionStatus)))
            {
                return;
            }
            // Only the fake device-state extension can be written to. For any other implementation
            // the pick is dropped without notice.
            if (HearingSystem.DeviceState() is FakeDeviceStateExtension extension)
            {
                extension.SetConnectionStatus(receiverSide, currentStatus);
            } 
        }
        
        private void UpdateBatteryPercentage(ReceiverSide receiverSide, int value)
        {
            // The same rule applies to battery: a real extension ignores the pick. The value is
            // one of the 0–100 steps when it comes from the picker.
            if (HearingSystem.Battery() is FakeBatteryExtension extension)
            {
                extension.SetBatteryPercentage(receiverSide, value);
            }
        }

        /// <summary>
        /// The toolkit generates NavigateToStreamingControlCommand from this method.
        /// </summary>
        [RelayCommand]
        private Task NavigateToStreamingControl()
        {
            return _navigationService.NavigateAsync(DraladexViewPaths.FakeStreamingPage);
        }
    }
}
