namespace Component.DigitalAssistant.Models;

/// <summary>
/// The hearing aid's assistant id and whether the assistant changed its settings.
/// </summary>
public class DigitalAssistantStatus
{
	public bool? DigitalAssistantSettingsChanged { get; set; }

	public string DigitalAssistantGUID { get; set; }
}
