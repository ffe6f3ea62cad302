namespace Component.DigitalAssistant.Models;

/// <summary>
/// The hearing aid's assistant status and the settings the assistant may change.
/// </summary>
public class HiSettingsContext
{
	public DigitalAssistantStatus DigitalAssistantStatus { get; set; }

	public ActorSettings ActorSettings { get; set; }
}
