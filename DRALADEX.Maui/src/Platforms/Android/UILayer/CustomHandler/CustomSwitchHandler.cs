using Microsoft.Maui.Handlers;

namespace DRALADEX.Maui.Platforms.Android.UILayer.CustomHandler;

/// <summary>
/// Draws the app's switch on the platform.
/// </summary>
public class CustomSwitchHandler : SwitchHandler
{
}
