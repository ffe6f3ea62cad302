namespace DRALADEX.Core.Services;

/// <summary>
/// DigitalAssistantNavigator of the app.
/// </summary>
public class DigitalAssistantNavigator
{
}
