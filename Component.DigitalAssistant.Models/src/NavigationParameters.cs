namespace Component.DigitalAssistant.Models;

/// <summary>
/// Navigation parameters the digital assistant passes to its pages.
/// </summary>
public class NavigationParameters : Component.Core.Navigation.NavigationParameters
{
}
