namespace Component.DigitalAssistant.Models;

/// <summary>
/// The dialog graph the backend returns: its root node and the standard texts.
/// </summary>
public class DialogGraph
{
	public DigitalAssistantNode DialogRoot { get; set; }

	public StandardNodeTexts StandardNodeTexts { get; set; }
}
