/*
 * Reads and writes the hearing-system volume for each side. It uses Bluetooth (BLE) when that side
 * is connected, falls back to the acoustic (ARC) path otherwise, and throws
 * HearingSystemNotAvailableException when neither is present. Volume values are also written into
 * the current Program record through the program service, and GetAsync returns that record when no
 * BLE link exists. A successful write updates the record and then notifies listeners. Handlers
 * subscribed in the constructor keep the record in step: BLE volume changes are copied in, and a
 * user program switch without BLE resets each side to the default slider value.
 */
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Exceptions;
using Component.RemoteControl.Models;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Acoustic.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.General;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Services
{
    internal class VolumeService : BaseService, IVolumeService
    {
        /// <summary>
        /// Slider value used when no current program exists, when the side is neither Left nor
        /// Right, and as the value stored after a user program switch without BLE.
        /// </summary>
        private const int DefaultVolume = 8;
        /// <summary>
        /// In this class it is only exposed through DefaultMaxVolumeValue.
        /// </summary>
        private const int DefaultMaxVolume = 15;
        private readonly IProgramService _programService;
        private readonly IVolumeProvider _volumeProvider;
        private readonly INotifyVolumeChangedService _notifyVolumeChangedService;
        private const string HearingSystemNotAvailableMessage = "Hearing system not available";

        public int DefaultVolumeValue => DefaultVolume;

        public int DefaultMaxVolumeValue => DefaultMaxVolume;

        public VolumeService(IHearingSystemProvider hearingSystemProvider, ILogger<VolumeService> logger, IProgramService programService, IVolumeProvider volumeProvider, INotifyVolumeChangedService notifyVolumeChangedService)
            : base(hearingSystemProvider, logger)
        {
            _programService = programService;
            _volumeProvider = volumeProvider;
            _notifyVolumeChangedService = notifyVolumeChangedService;
            // Subscribes to BLE volume changes, BLE system changes and user program switches; the
            // stored volume follows the device only through these handlers.
            RegisterToEvents();
        }

        /// <summary>
        /// Checks run in order. A BLE setup whose side is not connected answers from the ARC
        /// decoupled state, or false without ARC, and never throws. A connected side asks the BLE
        /// system. Otherwise ARC is asked, and with no path at all the method throws.
        /// </summary>
        public async Task<bool> CanAdjustIndependentlyAsync(Side side, CancellationToken cancellationToken)
        {
            if (HearingSystemProvider.BluetoothAvailable && !HearingSystemProvider.BluetoothConnected(side))
            {
                bool isArcHearingSystemDecoupled = await IsArcHearingSystemDecoupledAsync(side, cancellationToken);
                Logger.LogInformation("CanAdjustIndependentlyAsync, Is a ble setup but not connected, is coupled or decoupled in ARC mode., Can Adjust {CanAdjust}", isArcHearingSystemDecoupled);
                return isArcHearingSystemDecoupled;
            }

            if (HearingSystemProvider.BluetoothConnected(side))
            {
                var canAdjust = await BleHearingSystem.Volume().CanAdjustIndependentlyAsync(side, cancellationToken);
                Logger.LogInformation("CanAdjustIndependentlyAsync for BLE, Side {Side} Can adjust {CanAdjust}", side, canAdjust);
                return canAdjust;
            }

            if (HearingSystemProvider.AcousticAvailable)
            {
                var canAdjust = await ArcHearingSystem.Volume().CanAdjustIndependentlyAsync(side, cancellationToken);
                Logger.LogInformation("CanAdjustIndependentlyAsync for Arc, Side {Side} Can adjust {CanAdjust}", side, canAdjust);
                return canAdjust;
            }

            throw new HearingSystemNotAvailableException(HearingSystemNotAvailableMessage);
        }

        public async Task<IVolume> GetAsync(Side side, CancellationToken cancellationToken)
        {
            // With a live BLE link the device value is read and copied into the current program,
            // so the stored value matches what the device reports.
            if (HearingSystemProvider.BluetoothConnected(side))
            {
                IVolume volume = await BleHearingSystem.Volume().GetAsync(side, cancellationToken);
                await UpdateVolumeInStorageAsync(volume, side.ToReceiverSide());

                Logger.LogInformation("GetAsync for BLE| Side {Side}, value {SliderValue}.", side, volume?.SliderValue);
                return volume;
            }

            // Without BLE the value comes from storage, not from ARC; for example, with
            // VcValueLeft 11 and side Left this returns the volume for slider 11.
            var currentProgram = await _programService.GetCurrentProgram();
            if (currentProgram == null)
            {
                Logger.LogInformation("Cannot get volume from data base, as no program was found.");
                return _volumeProvider.FromSlider(DefaultVolumeValue);
            }

            // Any side other than Left or Right falls back to DefaultVolumeValue (8).
            var sliderValue = side == Side.Left ? currentProgram.VcValueLeft : side == Side.Right ? currentProgram.VcValueRight : DefaultVolumeValue;
            Logger.LogInformation("GetAsync | Side {Side}, cached value {CachedVolume}.", side, sliderValue);
            return _volumeProvider.FromSlider(sliderValue);
        }

        public async Task<bool> IsDecoupledAsync(Side side, CancellationToken cancellationToken)
        {
            if (HearingSystemProvider.BluetoothConnected(side))
            {
                bool isDecoupled = await BleHearingSystem.Volume().IsDecoupledAsync(side, cancellationToken);
                Logger.LogInformation("IsDecoupledAsync() called for Side {Side}, For BLE IsDecoupled is {IsDecoupled}", side, isDecoupled);
                return isDecoupled;
            }
            if (HearingSystemProvider.AcousticAvailable)
            {
                var isDecoupled = await ArcHearingSystem.Volume().IsDecoupledAsync(side, cancellationToken);
                Logger.LogInformation("IsDecoupledAsync() called for Side {Side}, For ARC IsDecoupled is {IsDecoupled}", side, isDecoupled);
                return isDecoupled;
            }
            throw new HearingSystemNotAvailableException(HearingSystemNotAvailableMessage);
        }

        public async Task<int> GetMaximalPositionAsync(Side side, CancellationToken cancellationToken)
        {
            if (HearingSystemProvider.BluetoothConnected(side))
            {
                int maxPosition = await BleHearingSystem.Volume().GetMaximalPositionAsync(side, cancellationToken);
                Logger.LogInformation("GetMaximalPositionAsync() called for Side {Side}, For BLE Maximum Position as {MaxPosition}", side, maxPosition);
                return maxPosition;
            }

            if (HearingSystemProvider.AcousticAvailable)
            {
                int maxPosition = await ArcHearingSystem.Volume().GetMaximalPositionAsync(side, cancellationToken);
                Logger.LogInformation("GetMaximalPositionAsync() called for Side {Side}, For ARC Maximum Position as {MaxPosition}", side, maxPosition);
                return maxPosition;
            }

            throw new HearingSystemNotAvailableException(HearingSystemNotAvailableMessage);
        }

        public async Task<bool> IsAvailableAsync(Side side, CancellationToken cancellationToken)
        {
            // The current program id for the side is fetched first, because support is checked per
            // program.
            var programId = await _programService.GetCurrentProgramIdAsync(side);

            if (HearingSystemProvider.BluetoothConnected(side))
            {
                bool isSupported = await BleHearingSystem.Volume().IsSupportedAsync(side, programId, cancellationToken);
                Logger.LogInformation("IsAvailableAsync(), for {ProgramId} - {IsSupported} in Ble", programId, isSupported);
                return isSupported;
            }

            if (HearingSystemProvider.AcousticAvailable)
            {
                var isSupported = await ArcHearingSystem.Volume().IsSupportedAsync(side, programId, cancellationToken);
                Logger.LogInformation("IsAvailableAsync for {ProgramId} - {IsSupported} in arc", programId, isSupported);
                return isSupported;
            }

            throw new HearingSystemNotAvailableException(HearingSystemNotAvailableMessage);
        }

        public async Task<bool> WriteAsync(int sliderValue, ReceiverSide receiverSide, CancellationToken cancellationToken)
        {
            // The slider value is converted once, and the same IVolume is used for every write
            // below.
            IVolume volume = _volumeProvider.FromSlider(sliderValue);

            Logger.LogInformation("WriteAsync called for Side {ReceiverSide} and volume {Volume}.", receiverSide, volume);

            IVolume oldVolume;

            bool result;

            if (receiverSide != ReceiverSide.Both)
            {
                // The old volume is read before writing so the notification can compare old and
                // new values; on a BLE side this read also writes the device value into storage.
                oldVolume = await GetAsync(receiverSide.ToSide(), cancellationToken);
                result = await WriteAsync(volume, receiverSide.ToSide(), cancellationToken);
            }
            else
            {
                // For both sides, the master side's volume serves as the old value.
                oldVolume = await GetAsync(HearingSystemProvider.MasterSide, cancellationToken);

                // One flag per side; with an empty Sides list, TrueForAll returns true and the BLE
                // branch below is taken.
                var currentHearingSideBluetoothConnected = HearingSystemProvider.Sides.Select(side => HearingSystemProvider.BluetoothConnected(side)).ToList();

                // All sides on BLE: one BLE write covers both sides.
                if (currentHearingSideBluetoothConnected.TrueForAll(x => x))
                {
                    result = await BleHearingSystem.Volume().WriteAsync(volume, cancellationToken, receiverSide);
                    Logger.LogInformation("WriteAsync(), Writing Volume {Volume} for Side {ReceiverSide} in Ble Mode, was {Result}", volume, receiverSide, result);
                }
                else if (currentHearingSideBluetoothConnected.TrueForAll(x => !x))
                {
                    // No side on BLE: one ARC write covers both sides, or the method throws when
                    // ARC is absent.
                    if (HearingSystemProvider.AcousticAvailable)
                    {
                        result = await ArcHearingSystem.Volume().WriteAsync(volume, cancellationToken, receiverSide);
                        Logger.LogInformation("WriteAsync(), Writing Volume {Volume} for Side {ReceiverSide} in ARC Mode, was {Result}", volume, receiverSide, result);
                    }
                    else
                    {
                        throw new HearingSystemNotAvailableException(HearingSystemNotAvailableMessage);
                    }
                }
                else
                {
                    // Mixed links: each side is written on its own path at the same time, for
                    // example left over BLE and right over ARC. The result is true only if every
                    // side succeeded, and an exception from any side propagates out of WhenAll.
                    var results = await Task.WhenAll(HearingSystemProvider.Sides.Select(side => WriteAsync(volume, side, cancellationToken)).ToList());
                    result = Array.TrueForAll(results, x => x);
                }
            }

            Logger.LogInformation("WriteAsync(), Called for with Volume {Volume}, is {Result}", volume, result);

            // Storage and notification happen only after a successful write; on failure the stored
            // value stays as it was.
            if (result)
            {
                await UpdateVolumeInStorageAsync(volume, receiverSide);
                NotifyVolumeChange(volume, oldVolume);
            }
            return result;
        }

        /// <summary>
        /// A missing volume counts as 0. Only a strictly larger new value is reported as an
        /// increase, so 8 to 10 gives VolumeIncreased, while 8 to 8 and 10 to 8 both give
        /// VolumeDecreased.
        /// </summary>
        private void NotifyVolumeChange(IVolume volume, IVolume? oldVolume)
        {
            int oldValue = oldVolume?.SliderValue ?? 0;
            int newValue = volume?.SliderValue ?? 0;

            VolumeChangedEventArgs args = new VolumeChangedEventArgs
            {
                OldValue = oldValue,
                NewValue = newValue,
                Action = oldValue < newValue ? VolumeStatus.VolumeIncreased : VolumeStatus.VolumeDecreased,
                VolumeType = VolumeType.GeneralVolume
            };

            _notifyVolumeChangedService.Notify(this, args);
        }

        private async Task UpdateVolumeInStorageAsync(IVolume? volume, ReceiverSide receiverSide)
        {
            // Loads the current program, changes the slider field for one side or both, and saves
            // it; with no current program nothing is stored.
            var currentProgram = await _programService.GetCurrentProgram();
            if (currentProgram == null)
            {
                Logger.LogInformation("Cannot store volume to data base, as no program was found.");
                return;
            }

            var sliderValue = volume.SliderValue;

            // Both sets both fields; for example, Right with slider 12 sets only VcValueRight to
            // 12.
            if (receiverSide is ReceiverSide.Both or ReceiverSide.Left)
            {
                // A null SliderValue is stored as 0.
                int sliderValueLeft = sliderValue ?? 0;
                currentProgram.VcValueLeft = sliderValueLeft;
                Logger.LogInformation("Left Volume for Program Id {ProgramID} stored data base: {VolumeLeft}", currentProgram.ProgramID, sliderValueLeft);
            }
            if (receiverSide is ReceiverSide.Both or ReceiverSide.Right)
            {
                int sliderValueRight = sliderValue ?? 0;
                currentProgram.VcValueRight = sliderValueRight;
                Logger.LogInformation("Right Volume for Program Id {ProgramID} stored data base: {VolumeRight}", currentProgram.ProgramID, sliderValueRight);
            }
            // The program object was changed in place, and this call is what persists it.
            _programService.UpdatePrograms(currentProgram);
        }

        /// <summary>
        /// Single-side write used for one side, or for each side in the mixed case: it uses BLE if
        /// that side is connected, else ARC, and throws if neither is present.
        /// </summary>
        private async Task<bool> WriteAsync(IVolume volume, Side side, CancellationToken cancellationToken)
        {
            if (HearingSystemProvider.BluetoothConnected(side))
            {
                bool writeSuccessful = await BleHearingSystem.Volume().WriteAsync(volume, cancellationToken, side.ToReceiverSide());
                Logger.LogInformation("WriteAsync(), Writing Volume {Volume} for Side {Side} in BLE Mode, was {WriteSuccessful}", volume, side, writeSuccessful);
                return writeSuccessful;
            }

            if (HearingSystemProvider.AcousticAvailable)
            {
                bool writeSuccessful = await ArcHearingSystem.Volume().WriteAsync(volume, cancellationToken, side.ToReceiverSide());
                Logger.LogInformation("WriteAsync(), Writing Volume {Volume} for Side {Side} in ARC Mode, was {WriteSuccessful}", volume, side, writeSuccessful);
                return writeSuccessful;
            }
            throw new HearingSystemNotAvailableException(HearingSystemNotAvailableMessage);
        }

        /// <summary>
        /// Returns false instead of throwing when ARC is absent, which keeps the first branch of
        /// CanAdjustIndependentlyAsync from throwing.
        /// </summary>
        private async Task<bool> IsArcHearingSystemDecoupledAsync(Side side, CancellationToken cancellationToken)
        {
            if (HearingSystemProvider.AcousticAvailable)
            {
                var isDecoupled = await ArcHearingSystem.Volume().IsDecoupledAsync(side, cancellationToken);
                Logger.LogInformation("IsArcHearingSystemDecoupledAsync called for Side {Side}, is Decoupled {IsDecoupled}", side, isDecoupled);
                return isDecoupled;
            }

            return false;
        }

        private void RegisterToEvents()
        {
            // The BLE volume event is subscribed here only when Bluetooth is available at
            // construction; BLE systems that appear later are picked up through
            // BleHearingSystemChanged.
            if (HearingSystemProvider.BluetoothAvailable)
            {
                RegisterBluetoothEvents();
            }

            HearingSystemProvider.BleHearingSystemChanged += OnBleHearingSystemChanged;

            _programService.ProgramChangedByUser += OnProgramChangedByUser;
        }

        private void OnBleHearingSystemChanged(object? sender, BleHearingSystemChangedEventArgs args)
        {
            Logger.LogInformation("OnBleHearingSystemChanged(), Hearing system changed to {HearingSystem}", args.NewHearingSystem?.ToString());
            // A null new system means BLE went away, so the handler is removed from the old system
            // passed in the event args; otherwise it subscribes on the current BLE system.
            if (args.NewHearingSystem == null)
            {
                UnRegisterBluetoothEvents(args.OldHearingSystem!);
                return;
            }
            RegisterBluetoothEvents();
        }

        private void RegisterBluetoothEvents()
        {
            SafeRegisterBluetoothEvents(() =>
            {
                BleHearingSystem.Volume().Changed += OnVolumeChanged;
            });
        }

        private void UnRegisterBluetoothEvents(RENBEVIA.Foundation.Bluetooth.Abstractions.IHearingSystem bleHearingSystem)
        {
            SafeUnregisterBluetoothEvents(() =>
            {
                bleHearingSystem.Volume().Changed -= OnVolumeChanged;
            });
        }

        /// <summary>
        /// Declared async void because it is an event handler; only AppBaseException is caught and
        /// logged, so other exceptions are not handled here.
        /// </summary>
        private async void OnVolumeChanged(object? sender, VolumeChangedArgs e)
        {
            Logger.LogInformation("{Side} Volume changed to {SliderValue}.", e.Side, e.Volume.SliderValue);

            try
            {
                // Copies the device-reported volume for that side into the current program.
                await UpdateVolumeInStorageAsync(e.Volume, e.Side.ToReceiverSide());
            }
            catch (AppBaseException ex)
            {
                Logger.LogError(ex, "AppBaseException at OnVolumeChanged()");
            }
        }

        private async void OnProgramChangedByUser(object? sender, ProgramInfoChangedArgs e)
        {
            // With BLE on the master side the volume is read from the device, so the stored values
            // are left alone.
            if (HearingSystemProvider.BluetoothConnected(HearingSystemProvider.MasterSide)) return;

            Logger.LogInformation("OnProgramChangedByUser(), Program changed to {ProgramId}", e.ProgramId);

            // Without BLE, GetAsync returns stored values, so after a program switch each side is
            // reset to the default slider value 8.
            IVolume? volume = _volumeProvider.FromSlider(DefaultVolumeValue);
            foreach (var side in HearingSystemProvider.Sides)
            {
                // Each side has its own try block, so a failure on one side still lets the other
                // be stored; each call loads and saves the program again.
                try
                {
                    await UpdateVolumeInStorageAsync(volume, side.ToReceiverSide());
                }
                catch (AppBaseException ex)
                {
                    Logger.LogError(ex, "AppBaseException at OnProgramChangedByUser()");
                }
            }
        }
    }
}
