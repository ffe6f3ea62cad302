/*
 * Three-state location setting, with Unknown as the zero default.
 */
using Android.App;

namespace DRALADEX.Maui.ApplicationLayer.Utilities
{
    public enum LocationStatus
    {
        Unknown = 0,
        On = 1,
        Off = 2
    }
}
