/*
 * Exposes the current ConnectionState, plus an event whose args carry a single ConnectionState
 * value.
 */
namespace Component.HearingAidConnection.Abstractions
{
    public interface IConnectionStateProvider
    {
        event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;
        ConnectionState ConnectionState { get; }
    }
}
