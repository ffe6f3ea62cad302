namespace Component.Contracts.Models
{
    /// <summary>
    /// Connectivity as reported by <see cref="IInternetConnectivityWatchdog"/>.
    /// </summary>
    public enum InternetConnectivityState
    {
        Disconnected,
        Connected
    }
}
