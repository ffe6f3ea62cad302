using System;
using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Tells whether the device is online and reports changes.
    /// </summary>
    public interface IInternetConnectivityWatchdog
    {
        /// <summary>
        /// Raised when the connectivity state changes.
        /// </summary>
        event EventHandler<InternetConnectivityState> InternetConnectivityChanged;

        /// <summary>
        /// Whether the internet can be reached now.
        /// </summary>
        Task<bool> IsInternetConnected();
    }
}
