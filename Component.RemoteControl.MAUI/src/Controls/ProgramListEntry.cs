namespace Component.RemoteControl.MAUI.Controls;

/// <summary>
/// The entry a program name is edited in; the platform handler gives it its look.
/// </summary>
public class ProgramListEntry : Entry
{
}
