/*
 * Declares tracking of generic events by type, name and value, and of volume changes per receiver
 * side.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;
internal interface IVolumeViewModelHelper
{
    Task TrackingEventData(string eventType, string eventName, string value);
    Task TrackVolumeChanged(int volume, ReceiverSide receiverSide);
}
