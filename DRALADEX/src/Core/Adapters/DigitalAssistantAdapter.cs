using Component.DigitalAssistant.Interfaces;

namespace DRALADEX.Core.Adapters;

/// <summary>
/// The app's adapter for the digital assistant.
/// </summary>
public class DigitalAssistantAdapter : IDigitalAssistantAdapter
{
}
