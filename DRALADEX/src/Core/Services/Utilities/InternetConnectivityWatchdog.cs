using Component.Contracts;
using Component.Contracts.Models;
using Microsoft.Maui.Networking;

namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// Watches the phone's internet access through the platform's connectivity.
/// </summary>
public class InternetConnectivityWatchdog : IInternetConnectivityWatchdog
{
    private readonly IConnectivity _connectivity;

    public InternetConnectivityWatchdog(IConnectivity connectivity)
    {
        _connectivity = connectivity;
        _connectivity.ConnectivityChanged += (_, args) => InternetConnectivityChanged?.Invoke(this,
            args.NetworkAccess == NetworkAccess.Internet ? InternetConnectivityState.Connected : InternetConnectivityState.Disconnected);
    }

    /// <inheritdoc />
    public event EventHandler<InternetConnectivityState> InternetConnectivityChanged;

    /// <inheritdoc />
    public Task<bool> IsInternetConnected() => Task.FromResult(_connectivity.NetworkAccess == NetworkAccess.Internet);
}
