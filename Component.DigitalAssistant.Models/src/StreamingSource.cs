namespace Component.DigitalAssistant.Models;

/// <summary>
/// The source streamed to the hearing aid when the dialog starts.
/// </summary>
public enum StreamingSource
{
	None,
	Telephone,
	TV,
	Audio
}
