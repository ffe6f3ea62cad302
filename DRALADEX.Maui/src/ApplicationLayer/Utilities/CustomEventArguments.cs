using Android.Gms.Location;

namespace DRALADEX.Maui.ApplicationLayer.Utilities;

/// <summary>
/// The answer of the location settings check.
/// </summary>
public class CustomEventArguments(LocationSettingsResult locationSettingsResult) : EventArgs
{
    /// <summary>
    /// The location settings result.
    /// </summary>
    public LocationSettingsResult LocationSettingsResult { get; } = locationSettingsResult;
}
