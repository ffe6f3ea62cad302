namespace Component.DigitalAssistant.Models;

/// <summary>
/// What the assistant read from the hearing aid.
/// </summary>
public class ContextInformation
{
	public HiSettingsContext HiSettingsContext { get; set; }
}
