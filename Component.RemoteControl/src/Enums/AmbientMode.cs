/*
 * Ambient mode states; Unknown is 0, so default(AmbientMode) yields Unknown.
 */
namespace Component.RemoteControl.Enums;
internal enum AmbientMode
{
    Unknown = 0,
    On = 1,
    Off = 2
}
