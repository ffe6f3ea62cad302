/*
 * Tracks whether the current Bluetooth hearing system is connected and republishes that as
 * ConnectionState plus a ConnectionStateChanged event. It listens for the provider swapping
 * hearing systems, and for connection status changes on whichever system is current. Both paths
 * convert the status and go through NotifyConnectionChangedToObservers, which updates the property
 * and raises the event.
 */
using System;
using Component.HearingAidConnection.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using BluetoothConnectionState = RENBEVIA.Foundation.Bluetooth.Abstractions.Models.ConnectionStatus;

namespace Component.HaDataProvider.Services
{
    /// <summary>
    /// Observer for connection status changed.
    /// </summary>
    public class ConnectionStateProvider : IConnectionStateProvider
    {
        /// <inheritdoc/>
        public ConnectionState ConnectionState { get; private set; }
        public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;

        /// <summary>
        /// With a null provider there are no subscriptions and ConnectionState stays at its
        /// default. The constructor sets ConnectionState directly and never raises
        /// ConnectionStateChanged.
        /// </summary>
        public ConnectionStateProvider(IBleHearingSystemProvider hearingSystemProvider)
        {
            if (hearingSystemProvider != null)
            {
                hearingSystemProvider.BleHearingSystemChanged += OnBleHearingSystemChanged;

                // Subscribes to a system that is already present and reads its current status, so
                // ConnectionState reflects it without waiting for the first change event.
                if (hearingSystemProvider.BleHearingSystem != null)
                {
                    var deviceStateExtension = hearingSystemProvider.BleHearingSystem.DeviceState();
                    deviceStateExtension.ConnectionStatusChanged += ConnectionStatusChanged;
                    var connectionStatus = deviceStateExtension.GetConnectionStatus(hearingSystemProvider.BleHearingSystem.MasterSide);
                    ConnectionState = ConvertConnectionStatus(connectionStatus);
                }
            }
        }

        /// <summary>
        /// Moves the status subscription from the old system to the new one, so events from a
        /// replaced system stop arriving. When the new system is null, ConnectionState keeps its
        /// previous value and no event is raised.
        /// </summary>
        private void OnBleHearingSystemChanged(object sender, BleHearingSystemChangedEventArgs e)
        {
            if (e.OldHearingSystem != null)
            {
                var oldDeviceStateExtension = e.OldHearingSystem.DeviceState();
                oldDeviceStateExtension.ConnectionStatusChanged -= ConnectionStatusChanged;
            }

            if (e.NewHearingSystem != null)
            {
                var deviceStateExtension = e.NewHearingSystem.DeviceState();
                deviceStateExtension.ConnectionStatusChanged += ConnectionStatusChanged;

                // Status is read for MasterSide only, as in the constructor.
                var connectionStatus = deviceStateExtension.GetConnectionStatus(e.NewHearingSystem.MasterSide);
                var connectionState = ConvertConnectionStatus(connectionStatus);
                NotifyConnectionChangedToObservers(connectionState);
            }
        }

        private void ConnectionStatusChanged(object sender, ConnectionStatusChangedArgs e)
        {
            var connectionState = ConvertConnectionStatus(e.ConnectionStatus);
            NotifyConnectionChangedToObservers(connectionState);
        }

        private static ConnectionState ConvertConnectionStatus(BluetoothConnectionState connectionStatus)
        {
            // Only the No status maps to NotConnected; every other status value counts as
            // Connected.
            return (connectionStatus == BluetoothConnectionState.No) ? ConnectionState.NotConnected : ConnectionState.Connected;
        }

        private void NotifyConnectionChangedToObservers(ConnectionState connectionState)
        {
            // Set before the event is raised so handlers that read ConnectionState see the new
            // value; the event fires even when the state did not change.
            ConnectionState = connectionState;
            ConnectionStateChanged?.Invoke(this, new ConnectionStateEventArgs(connectionState));
        }
    }
}
