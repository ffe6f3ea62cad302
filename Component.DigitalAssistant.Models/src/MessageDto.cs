namespace Component.DigitalAssistant.Models;

/// <summary>
/// A chat message text, with an optional icon.
/// </summary>
public class MessageDto
{
	public string DisplayText { get; set; }

	public string ContentUri { get; set; }
}
