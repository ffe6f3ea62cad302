namespace DRALADEX.Core.Views.CustomControls;

/// <summary>
/// The app's switch, drawn by its own handler.
/// </summary>
public class CustomSwitch : Switch
{
}
