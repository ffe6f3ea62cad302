/*
 * Two-state mask flag where Disable is 0, so default means disabled.
 */
namespace Component.RemoteControl.Enums;
internal enum MaskEnableStatus
{
    Disable = 0,
    Enable = 1
}
