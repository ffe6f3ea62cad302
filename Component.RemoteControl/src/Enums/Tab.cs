/*
 * Tab identifiers numbered 0 to 5 in declaration order, Volume first.
 */
namespace Component.RemoteControl.Enums;
internal enum Tab 
{
    Volume = 0,
    CrosBiCros,
    Tinnitus,
    SoundBalance,
    Streaming,
    DirectionalHearing
}
