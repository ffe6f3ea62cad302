namespace Component.DigitalAssistant.Models;

/// <summary>
/// Texts the dialog graph supplies for the assistant's fixed entries.
/// </summary>
public class StandardNodeTexts
{
	public string UndoSettingsNoFurtherSolution { get; set; }

	public string Consent { get; set; }

	public string NewChatTitle { get; set; }

	public string RevertChanges { get; set; }
}
