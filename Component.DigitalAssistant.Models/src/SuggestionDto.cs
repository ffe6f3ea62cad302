namespace Component.DigitalAssistant.Models;

/// <summary>
/// An answer the user can pick.
/// </summary>
public class SuggestionDto
{
	public string DisplayText { get; set; }

	public bool IsButtonType { get; set; }

	public string ContentUri { get; set; }
}
