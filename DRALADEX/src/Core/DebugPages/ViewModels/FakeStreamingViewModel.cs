/*
 * A debug view model that lets a user inspect and change simulated streaming state. On
 * construction it reads the current source and available devices from the provider's BLE hearing
 * system. It then copies them into observable properties on the UI thread. Commands write edited
 * values back through the streaming repository to the left and right sides, raising IsBusy while
 * the write runs. Two delayed commands wait DelayTime before writing a volume or a source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Core.DebugPages.ViewModels
{
    public partial class FakeStreamingViewModel : ObservableObject
    {
        private readonly IBleHearingSystemProvider _hearingSystemProvider;
        private readonly IStreamingRepository _streamingRepository;
        private readonly ITaskService _taskService;
        private readonly IUiThreadService _uiThreadService;
        /// <summary>
        /// Holds every StreamingSource enum value, for the user to pick from.
        /// </summary>
        public IEnumerable<StreamingSource> AllStreamingSources { get; }

        [ObservableProperty]
        private int _numberOfTvBoxes;

        [ObservableProperty]
        private bool _isPhoneClipAvailable;

        [ObservableProperty]
        private bool _isBusy;

        [ObservableProperty]
        private StreamingSource _currentSource;

        public TimeSpan DelayTime { get; }

        public FakeStreamingViewModel(IBleHearingSystemProvider hearingSystemProvider,
            IStreamingRepository streamingRepository,
            ITaskService taskService,
            IUiThreadService uiThreadService
            )
        {
            _hearingSystemProvider = hearingSystemProvider;
            _streamingRepository = streamingRepository;
            _taskService = taskService;
            _uiThreadService = uiThreadService;
            // ToArray takes the values once, so enumerating the property does not repeat the enum
            // lookup and cast.
            AllStreamingSources = Enum.GetValues(typeof(StreamingSource)).Cast<StreamingSource>()
                .ToArray();

            IsBusy = true;
            // Not awaited. ContinueWith runs whether InitAsync completes or faults, so IsBusy is
            // set back to false on the UI thread in both cases.
            InitAsync(hearingSystemProvider.BleHearingSystem)
                .ContinueWith(_ => _uiThreadService.ExecuteOnUiThread(() => IsBusy = false));
            // Used only by the delayed commands: 10 seconds becomes a 10000 ms delay.
            DelayTime = TimeSpan.FromSeconds(10);
        }

        [RelayCommand]
        private void IncTvBoxes()
        {
            NumberOfTvBoxes++;
        }

        [RelayCommand]
        private void DecTvBoxes()
        {
            // No lower bound is checked here; the count is only sent when one of the availability
            // commands runs.
            NumberOfTvBoxes--;
        }

        private async Task InitAsync(IHearingSystem hearingSystem)
        {
            var bleHearingSystem = hearingSystem;

            var streaming = bleHearingSystem.Streaming();
            // Both reads query the master side only, one after the other.
            var currentSource = await streaming.GetSourceAsync(bleHearingSystem.MasterSide);
            var availableDevices = await streaming.GetAvailableDevicesAsync(bleHearingSystem.MasterSide);

            // The awaits above may resume off the UI thread, so bound properties are set through
            // the UI thread service.
            await _uiThreadService.ExecuteOnUiThread(() =>
            {
                CurrentSource = currentSource;
                IsPhoneClipAvailable = availableDevices.PhoneClipAvailable;
                NumberOfTvBoxes = availableDevices.NumberOfTvBoxes;
            });
        }

        [RelayCommand]
        private void SetCurrentSource()
        {
            DoBusyTask(async () =>
            {
                // Writes Left, then Right, in sequence, reading CurrentSource at each write.
                foreach (var side in new[] { Side.Left, Side.Right })
                    await _streamingRepository.SetStreamingSource(side, CurrentSource);
            });
        }

        [RelayCommand]
        private void SetPhoneCLipAvailability()
        {
            DoBusyTask(async () =>
            {
                // This sends the same pair of values as SetNumberOfTvBoxes, so either command
                // pushes both the phone clip flag and the TV box count.
                foreach (var side in new[] { Side.Left, Side.Right })
                    await _streamingRepository.SetAvailableDevices(side, IsPhoneClipAvailable, NumberOfTvBoxes);
            });
        }
        [RelayCommand]
        private void SetNumberOfTvBoxes()
        {
            DoBusyTask(async () =>
            {
                foreach (var side in new[] { Side.Left, Side.Right })
                    await _streamingRepository.SetAvailableDevices(side, IsPhoneClipAvailable, NumberOfTvBoxes);
            });
        }

        private void DoBusyTask(Func<Task> asyncWork)
        {
            IsBusy = true;
            // The delegate runs synchronously up to its first await. The continuation clears
            // IsBusy on the UI thread once the work completes or faults.
            asyncWork.Invoke().ContinueWith(_ => _uiThreadService.ExecuteOnUiThread(() => IsBusy = false));
        }

        [RelayCommand]
        private async Task SetVolumeDelayed(object arg)
        {
            // A null argument, or one whose text is not an integer, returns before any delay or
            // write.
            if (!int.TryParse(arg?.ToString(), out var sliderValue))
                return;

            await _taskService.Delay((int)DelayTime.TotalMilliseconds);


            // The system is fetched after the delay, so the write uses whichever system the
            // provider holds at that moment.
            var bleHearingSystem = _hearingSystemProvider.BleHearingSystem;

            // The volume goes straight to the master side only, not through the repository to both
            // sides.
            await bleHearingSystem.Streaming().WriteVolumeAsync(
                new UniversalVolume(sliderValue, null), receiverSide: ReceiverSide.MasterSide);
        }

        [RelayCommand]
        private async Task SetStreamingSourceDelayed(object arg)
        {
            // Enum.TryParse accepts both member names and numeric text.
            if (!Enum.TryParse(arg?.ToString(), out StreamingSource source))
                return;

            await _taskService.Delay((int)DelayTime.TotalMilliseconds);

            foreach (var side in new[] { Side.Left, Side.Right })
                await _streamingRepository.SetStreamingSource(side, source);
        }
    }
}
