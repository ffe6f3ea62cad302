/*
 * Holds the currently selected Bluetooth and Acoustic hearing systems and answers questions about
 * them, preferring the Bluetooth system whenever one is set. Selecting a Bluetooth system loads
 * its Acoustic counterpart from the same per-side GUIDs through the factory, persists the
 * Bluetooth GUIDs and then selects that Acoustic system, which persists its own. Deselecting tells
 * each system to deselect, deletes its stored GUIDs and clears the slot. Every change of either
 * slot goes through a private setter that logs and raises a change event carrying the old and new
 * value.
 */
using Component.HearingAidConnection.Abstractions;

using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Acoustic.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidConnection.Services
{
    using Acoustic = RENBEVIA.Foundation.Acoustic;
    using Bluetooth = RENBEVIA.Foundation.Bluetooth;

    public class HearingSystemProvider : IHearingSystemProvider, IInternalHearingSystemProvider
    {
        private readonly Acoustic.Abstractions.IHearingSystemFactory _arcHearingSystemFactory;

        private readonly IHearingSystemPersistenceService _hearingSystemPersistenceService;

        private readonly IAppCenterTracker _appCenterTracker;

        private readonly ILogger<HearingSystemProvider> _logger;

        /// <summary>
        /// Backing fields for the two slots. Assign through the properties so that logging and the
        /// change events happen.
        /// </summary>
        private Acoustic.Abstractions.IHearingSystem? _arcHearingSystem;

        private Bluetooth.Abstractions.IHearingSystem? _bleHearingSystem;

        public bool AcousticAvailable => ArcHearingSystem is not null;

        /// <summary>
        /// This explicit setter is reachable only through IInternalHearingSystemProvider. It routes
        /// to the private setter, so assignments made from outside also log and raise
        /// ArcHearingSystemChanged.
        /// </summary>
        Acoustic.Abstractions.IHearingSystem? IInternalHearingSystemProvider.ArcHearingSystem
        {
            get => ArcHearingSystem;
            set => ArcHearingSystem = value;
        }

        public Acoustic.Abstractions.IHearingSystem? ArcHearingSystem
        {
            get => _arcHearingSystem;
            private set
            {
                // For these interface types the comparison is by reference. Re-assigning the same
                // instance raises no event, while a different instance for the same devices does.
                if (_arcHearingSystem == value)
                {
                    return;
                }

                var prevHearingSystem = _arcHearingSystem;
                _arcHearingSystem = value;

                _logger.LogInformation("Acoustic Hearing System changed from {Previous} to {Current}", StringifyObject(prevHearingSystem), StringifyObject(_arcHearingSystem));
                // Handlers run synchronously after the field is updated, so reading
                // ArcHearingSystem inside a handler gives the new value.
                ArcHearingSystemChanged?.Invoke(this, new ArcHearingSystemChangedEventArgs(prevHearingSystem, value));
            }
        }

        public event EventHandler<ArcHearingSystemChangedEventArgs>? ArcHearingSystemChanged;

        Bluetooth.Abstractions.IHearingSystem? IInternalHearingSystemProvider.BleHearingSystem
        {
            get => BleHearingSystem;
            set => BleHearingSystem = value;
        }

        public Bluetooth.Abstractions.IHearingSystem? BleHearingSystem
        {
            get => _bleHearingSystem;
            private set
            {
                if (_bleHearingSystem == value)
                {
                    return;
                }

                var prevHearingSystem = _bleHearingSystem;
                _bleHearingSystem = value;

                _logger.LogInformation("Bluetooth Hearing System changed from {Previous} to {Current}", StringifyObject(prevHearingSystem), StringifyObject(_bleHearingSystem));
                BleHearingSystemChanged?.Invoke(this, new BleHearingSystemChangedEventArgs(prevHearingSystem, value));
            }
        }

        public event EventHandler<BleHearingSystemChangedEventArgs>? BleHearingSystemChanged;

        public bool BluetoothAvailable => BleHearingSystem is not null;

        public bool IsAcousticOnly => AcousticAvailable && !BluetoothAvailable;

        /// <summary>
        /// When a Bluetooth system is set, its side count alone decides, even if the Acoustic one
        /// differs. Exactly two sides means binaural, and with neither system set the result is
        /// false.
        /// </summary>
        public bool IsBinaural
        {
            get
            {
                if (BluetoothAvailable)
                {
                    var sides = BleHearingSystem!.Sides.Count();

                    return sides == 2;
                }

                if (AcousticAvailable)
                {
                    var sides = ArcHearingSystem!.Sides.Count();
                    return sides == 2;
                }

                return false;
            }
        }

        public bool IsEmpty => !BluetoothAvailable && !AcousticAvailable;

        /// <summary>
        /// Same precedence as IsBinaural, but exactly one side means monaural. An empty provider is
        /// therefore neither binaural nor monaural.
        /// </summary>
        public bool IsMonaural
        {
            get
            {
                if (BluetoothAvailable)
                {
                    var sides = BleHearingSystem!.Sides.Count();

                    return sides == 1;
                }

                if (AcousticAvailable)
                {
                    var sides = ArcHearingSystem!.Sides.Count();
                    return sides == 1;
                }

                return false;
            }
        }

        public Side MasterSide
        {
            get
            {
                if (BluetoothAvailable)
                {
                    return BleHearingSystem!.MasterSide;
                }

                if (AcousticAvailable)
                {
                    return ArcHearingSystem!.MasterSide;
                }

                // Reached only when neither system is set; the Side value cast from -1 is returned
                // as the no-master result.
                return (Side)(-1);
            }
        }

        public IEnumerable<Side> Sides
        {
            get
            {
                if (BluetoothAvailable)
                {
                    return BleHearingSystem!.Sides;
                }
                else if (AcousticAvailable)
                {
                    return ArcHearingSystem!.Sides;
                }

                // A new empty list is returned each time, so enumerating an empty provider yields
                // no sides.
                return new List<Side>();
            }
        }

        public Side SlaveSide
        {
            get
            {
                // A monaural system has no second side, so -1 is returned. Otherwise the slave is
                // the side opposite the master; for example, master Left gives Right. An empty
                // provider also ends at -1, because IsMonaural is false and neither branch below
                // applies.
                if (IsMonaural)
                {
                    return (Side)(-1);
                }

                if (BluetoothAvailable)
                {
                    return BleHearingSystem!.MasterSide == Side.Left ? Side.Right : Side.Left;
                }

                if (AcousticAvailable)
                {
                    return ArcHearingSystem!.MasterSide == Side.Left ? Side.Right : Side.Left;
                }

                return (Side)(-1);
            }
        }

        public HearingSystemProvider(Acoustic.Abstractions.IHearingSystemFactory arcHearingSystemFactory, IHearingSystemPersistenceService hearingSystemPersistenceService, IAppCenterTracker appCenterTracker, ILogger<HearingSystemProvider> logger)
        {
            _arcHearingSystemFactory = arcHearingSystemFactory;
            _hearingSystemPersistenceService = hearingSystemPersistenceService;
            _appCenterTracker = appCenterTracker;
            _logger = logger;
        }

        public bool BluetoothConnected(Side side)
        {
            if (!BluetoothAvailable)
            {
                return false;
            }

            // Asks the Bluetooth system's device state about that one side; returns false when no
            // Bluetooth system is set.
            return BleHearingSystem!.DeviceState().GetConnectionStatus(side) == Bluetooth.Abstractions.Models.ConnectionStatus.Connected;
        }

        public bool BluetoothConnected()
        {
            if (!BluetoothAvailable)
            {
                return false;
            }

            // True only if every side reports Connected. Enumerable.All returns true for a system
            // with no sides.
            return BleHearingSystem!.Sides.All(side => BleHearingSystem.DeviceState().GetConnectionStatus(side) == Bluetooth.Abstractions.Models.ConnectionStatus.Connected);
        }

        /// <summary>
        /// Bluetooth is deselected before Acoustic, and each step is awaited in turn. An exception
        /// from the Bluetooth step skips the Acoustic step.
        /// </summary>
        public async Task DeselectAsync(CancellationToken cancellationToken)
        {
            await DeselectBluetoothHearingSystem(cancellationToken);
            await DeselectAcousticHearingSystem(cancellationToken);
        }

        /// <summary>
        /// The slot is cleared only after both the device deselect and the deletion of stored GUIDs
        /// complete. If either throws, ArcHearingSystem stays set.
        /// </summary>
        private async Task DeselectAcousticHearingSystem(CancellationToken cancellationToken)
        {
            if (ArcHearingSystem is null)
            {
                _logger.LogInformation("Acoustic Hearing System is null - nothing to deselect.");
                return;
            }

            _logger.LogInformation("De-selecting Acoustic Hearing System.");
            await ArcHearingSystem.DeselectAsync(cancellationToken);
            await _hearingSystemPersistenceService.DeleteAcousticHearingSystem();
            ArcHearingSystem = null;
        }

        /// <summary>
        /// Same three steps as the Acoustic variant: device deselect, delete the persisted GUIDs,
        /// then clear the slot. Clearing the slot raises BleHearingSystemChanged with a null
        /// current value.
        /// </summary>
        public async Task DeselectBluetoothHearingSystem(CancellationToken cancellationToken)
        {
            if (BleHearingSystem is null)
            {
                _logger.LogInformation("Bluetooth Hearing System is null - nothing to deselect.");
                return;
            }

            _logger.LogInformation("De-selecting Bluetooth Hearing System.");
            await BleHearingSystem.DeselectAsync(cancellationToken);
            await _hearingSystemPersistenceService.DeleteBluetoothHearingSystem();
            BleHearingSystem = null;
        }

        /// <summary>
        /// When a Bluetooth system is set, it alone decides, even if the Acoustic system has the
        /// side.
        /// </summary>
        public bool HasSide(Side side)
        {
            if (BluetoothAvailable)
            {
                return BleHearingSystem!.HasSide(side);
            }

            return AcousticAvailable && ArcHearingSystem!.HasSide(side);
        }

        /// <summary>
        /// Builds a side-to-GUID map and a side-to-serial map from the candidate and sends the
        /// serials as a tracking event. It returns true early when the candidate matches the
        /// current system. Otherwise the current system is deselected first, so if the candidate
        /// then fails to select, false is returned with no Bluetooth system selected and its stored
        /// GUIDs deleted.
        /// </summary>
        public async Task<bool> SelectAsync(Bluetooth.Abstractions.IHearingSystem bleHearingSystem, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Selecting Bluetooth HearingSystem.");
            var hearingAids = new Dictionary<Side, Guid>();
            var sideSerialList = new Dictionary<string, string>();
            foreach (var side in bleHearingSystem.Sides)
            {
                // Dictionary.Add throws if Sides yields the same side twice.
                hearingAids.Add(side, bleHearingSystem.DiscoveryInformation().GetGuid(side));

                var serialNumber = bleHearingSystem.DiscoveryInformation().GetSerialNumber(side);
                sideSerialList.Add(side.ToString(), serialNumber);
            }

            _appCenterTracker.TrackEvents("SerialNumber", sideSerialList);

            if (BleHearingSystem is not null)
            {
                // Only the candidate's sides are compared. A candidate whose only Left GUID equals
                // the current Left counts as equal, even when the current system also has a Right
                // side.
                if (IsEqualToBluetoothHearingSystem(hearingAids))
                {
                    _logger.LogInformation("Select Bluetooth HearingSystem returned due to them being equal.");
                    return true;
                }

                _logger.LogWarning("There is already a Bluetooth HearingSystem. Deselecting it and selecting the new one.");
                await DeselectBluetoothHearingSystem(cancellationToken);
            }

            var result = await bleHearingSystem.SelectAsync(cancellationToken);
            if (result)
            {
                // The slot is set before the Acoustic load, so change handlers already see the new
                // Bluetooth system. The Acoustic system is loaded from the same side-to-GUID map
                // built above.
                BleHearingSystem = bleHearingSystem;
                var arcHearingSystem = await _arcHearingSystemFactory.LoadAsync(hearingAids, cancellationToken);
                await _hearingSystemPersistenceService.StoreBluetoothHearingSystem(bleHearingSystem);

                // Selecting the Acoustic counterpart persists its GUIDs and replaces any different
                // Acoustic system. An exception here propagates after the Bluetooth slot has
                // already been set and persisted.
                await SelectAsync(arcHearingSystem, cancellationToken);
            }

            _logger.LogInformation("Bluetooth Hearing System {HearingSystem} {Status}", bleHearingSystem.ToString(), result ? "selected" : "failed to select.");
            return result;
        }

        private bool IsEqualToAcousticHearingSystem(Dictionary<Side, Guid> hearingAids)
        {
            if (ArcHearingSystem is null)
            {
                return false;
            }

            // True when each given side's GUID equals the current Acoustic device GUID for that
            // side. An empty map yields true.
            return hearingAids.All(ha => ArcHearingSystem.DeviceInformation().GetGuid(ha.Key).Equals(ha.Value));
        }

        private bool IsEqualToBluetoothHearingSystem(Dictionary<Side, Guid> hearingAids)
        {
            // Called only while BleHearingSystem is set, which the null-forgiving operator relies
            // on.
            return hearingAids.All(ha => BleHearingSystem!.DiscoveryInformation().GetGuid(ha.Key).Equals(ha.Value));
        }

        public async Task SelectAsync(Acoustic.Abstractions.IHearingSystem arcHearingSystem, CancellationToken cancellationToken)
        {
            try
            {
                _logger.LogInformation("Selecting Acoustic HearingSystem.");
                // If a system is already selected, an identical set of side GUIDs returns without
                // reselecting. A different one is deselected first, which deletes the stored
                // Acoustic GUIDs, before the candidate is tried.
                if (ArcHearingSystem is not null)
                {
                    var hearingAids = new Dictionary<Side, Guid>();
                    foreach (var side in arcHearingSystem.Sides)
                    {
                        hearingAids.Add(side, arcHearingSystem.DeviceInformation().GetGuid(side));
                    }

                    if (IsEqualToAcousticHearingSystem(hearingAids))
                    {
                        _logger.LogInformation("Select Acoustic HearingSystem returned due to them being equal.");
                        return;
                    }
                    _logger.LogWarning("There is already a Acoustic HearingSystem. Deselecting it and selecting the new one.");
                    await DeselectAcousticHearingSystem(cancellationToken);
                }

                var result = await arcHearingSystem.SelectAsync(cancellationToken);
                _logger.LogInformation("Acoustic Hearing System {HearingSystem} {Status}", arcHearingSystem.ToString(), result ? "selected" : "failed to select.");
                // On failure the slot is left as it is, which is null if a previous system was
                // just deselected, and nothing is persisted.
                if (!result)
                {
                    return;
                }

                ArcHearingSystem = arcHearingSystem;

                // Persistence follows the assignment, so ArcHearingSystemChanged handlers run
                // before the GUIDs are stored.
                await _hearingSystemPersistenceService.StoreAcousticHearingSystem(ArcHearingSystem);
            }
            catch (Exception ex)
            {
                // Any exception from the comparison, deselect, select or storage is logged here
                // and rethrown unchanged.
                Log.Exception(ex, null, default, string.Empty);
                throw; //We probably want it to fail if we cant detect it.
            }
        }

        /// <summary>
        /// Describes one side using the same Bluetooth-first precedence. An empty string means no
        /// system is set.
        /// </summary>
        public string ToString(Side side)
        {
            if (BluetoothAvailable)
            {
                return BleHearingSystem!.ToString(side);
            }

            if (AcousticAvailable)
            {
                return ArcHearingSystem!.ToString(side);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gives log messages the literal text null for an empty slot.
        /// </summary>
        private static string StringifyObject(object? hearingSystem)
        {
            return hearingSystem?.ToString() ?? "null";
        }
    }
}
