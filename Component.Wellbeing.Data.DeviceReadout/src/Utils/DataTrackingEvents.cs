/*
 * Holds the tracking event name, which equals its field name through nameof.
 */
namespace Component.Wellbeing.Data.DeviceReadout.Utils;

internal static class DataTrackingEvents
{
    internal const string WellbeingReadout = nameof(WellbeingReadout);
}
