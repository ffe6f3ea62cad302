namespace Component.DigitalAssistant.Models;

/// <summary>
/// Streaming (SBSS) settings per streaming source.
/// </summary>
public class Sbss
{
	/// <summary>
	/// Whether the user disabled near-end listening enhancement.
	/// </summary>
	public bool? NearEndListeningEnhancementUserDisable { get; set; }

	/// <summary>
	/// Settings for audio streaming.
	/// </summary>
	public SbssStreamingSettings Audio { get; set; }

	/// <summary>
	/// Settings for TV streaming.
	/// </summary>
	public SbssStreamingSettings TV { get; set; }

	/// <summary>
	/// Settings for telephone streaming.
	/// </summary>
	public SbssStreamingSettings Telephone { get; set; }
}
