using Component.Contracts.Models;
using Component.RemoteControl.Contracts.Internals;

namespace Component.RemoteControl.Services;

/// <summary>
/// Passes volume changes written through the remote control on to its subscribers.
/// </summary>
internal class NotifyVolumeChangedService : INotifyVolumeChangedService
{
    public event EventHandler<VolumeChangedEventArgs> VolumeChanged;

    public void Notify(object sender, VolumeChangedEventArgs args)
    {
        VolumeChanged?.Invoke(sender, args);
    }
}
