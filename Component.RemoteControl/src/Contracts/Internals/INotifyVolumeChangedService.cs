using Component.Contracts;
using Component.Contracts.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Tells the app about volume changes written through the remote control.
/// </summary>
internal interface INotifyVolumeChangedService : INotifyVolumeChanged
{
    /// <summary>
    /// Reports a volume change.
    /// </summary>
    void Notify(object sender, VolumeChangedEventArgs args);
}
