/*
 * Three HiType kinds; Normal is 0 and is therefore the default value.
 */
namespace Component.RemoteControl.Enums;
internal enum HiType
{
    Normal = 0,
    Cros = 1,
    BiCros = 2
}
