using Microsoft.Maui.Controls;

namespace Component.DigitalAssistant.MAUI.Views;

/// <summary>
/// The page the assistant opens when the user asks for help with the app.
/// </summary>
public class HelpWithUiPage : ContentPage
{
}
