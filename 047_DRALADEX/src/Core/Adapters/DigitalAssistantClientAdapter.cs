namespace DRALADEX.Core.Adapters;

/// <summary>
/// DigitalAssistantClientAdapter of the app.
/// </summary>
public class DigitalAssistantClientAdapter
{
}
