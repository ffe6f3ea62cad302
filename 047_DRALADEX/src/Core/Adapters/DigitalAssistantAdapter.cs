namespace DRALADEX.Core.Adapters;

/// <summary>
/// DigitalAssistantAdapter of the app.
/// </summary>
public class DigitalAssistantAdapter
{
}
