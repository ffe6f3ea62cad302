using System;
using Component.Wellbeing.Data.DeviceReadout.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Services;

/// <summary>
/// Raises readout requests. The reason string comes from FitPacketReadoutTriggerReason.
/// </summary>
public interface IFitPacketReadoutTrigger
{
    /// <summary>
    /// Raised when the fit packets should be polled from the hearing aid.
    /// </summary>
    event EventHandler<FitPacketReadoutTriggerEventArgs> PollFitPackets;
}
