using System;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Reports volume changes made through the app.
    /// </summary>
    public interface INotifyVolumeChanged
    {
        /// <summary>
        /// Raised after a volume change was written.
        /// </summary>
        event EventHandler<VolumeChangedEventArgs> VolumeChanged;
    }
}
