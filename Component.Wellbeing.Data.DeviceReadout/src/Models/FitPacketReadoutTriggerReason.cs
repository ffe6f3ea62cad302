/*
 * Defines string constants naming why a readout was triggered; each value equals its field name
 * through nameof.
 */
namespace Component.Wellbeing.Data.DeviceReadout.Models;

public static class FitPacketReadoutTriggerReason
{
    public static readonly string Timer = nameof(Timer);
    public static readonly string HearingAidConnected = nameof(HearingAidConnected);
    public static readonly string ConfigurationChanged = nameof(ConfigurationChanged);
}
