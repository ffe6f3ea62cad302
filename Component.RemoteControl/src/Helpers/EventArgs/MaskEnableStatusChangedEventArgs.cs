/*
 * Event data carrying the new mask enable status, which is read-only after construction.
 */
using Component.RemoteControl.Enums;

namespace Component.RemoteControl.Helpers.EventArgs;

internal class MaskEnableStatusChangedEventArgs : System.EventArgs
{
    public MaskEnableStatus MaskEnableStatus { get; }

    public MaskEnableStatusChangedEventArgs(MaskEnableStatus maskEnableStatus)
    {
        MaskEnableStatus = maskEnableStatus;
    }
}
