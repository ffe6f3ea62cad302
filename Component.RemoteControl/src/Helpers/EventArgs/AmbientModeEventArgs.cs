/*
 * Event data carrying a single ambient mode value, fixed at construction.
 */
using Component.RemoteControl.Enums;

namespace Component.RemoteControl.Helpers.EventArgs;

internal class AmbientModeEventArgs : System.EventArgs
{
    public AmbientMode AmbientMode { get; }

    public AmbientModeEventArgs(AmbientMode ambientMode)
    {
        AmbientMode = ambientMode;
    }
}
