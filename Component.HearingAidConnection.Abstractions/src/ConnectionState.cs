/*
 * Connection-state enum, plus event args that carry one state value.
 */
namespace Component.HearingAidConnection.Abstractions
{
    public enum ConnectionState
    {
        None,
        Disconnected,
        Connecting,
        Connected,
        /// <summary>
        /// These are aliases, not new states: NotConnected is Disconnected (1) and Binaural is
        /// Connected (3), so each pair compares equal.
        /// </summary>
        NotConnected = Disconnected,
        Binaural = Connected
    }

    public class ConnectionStateEventArgs : EventArgs
    {
        public ConnectionStateEventArgs(ConnectionState connectionState)
        {
            this.ConnectionState = connectionState;
        }

        public ConnectionState ConnectionState { get; }
    }
}
