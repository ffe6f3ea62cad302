// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using Microsoft.Maui.Networking;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// The host's network access: on the internet unless the host or a test says otherwise.
    /// </summary>
    public class HostConnectivity : IConnectivity
    {
        private NetworkAccess _networkAccess = NetworkAccess.Internet;

        /// <inheritdoc />
        public NetworkAccess NetworkAccess
        {
            get => _networkAccess;
            set
            {
                _networkAccess = value;
                ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(value, ConnectionProfiles));
            }
        }

        /// <inheritdoc />
        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; } = new[] { ConnectionProfile.Ethernet };

        /// <inheritdoc />
        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
