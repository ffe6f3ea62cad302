namespace Component.DigitalAssistant.Models;

/// <summary>
/// Settings the digital assistant writes to a hearing instrument; a null member leaves that setting unchanged.
/// </summary>
public class ActorSettings
{
	/// <summary>
	/// Natural focus strength step name.
	/// </summary>
	public string NaturalFocusStrength { get; set; }

	/// <summary>
	/// Own voice detection strength step name.
	/// </summary>
	public string OwnVoiceStrength { get; set; }

	/// <summary>
	/// Class based frequency shaping gain offsets.
	/// </summary>
	public ClassBasedFrequencyOffset CBFS_GainOffsets { get; set; }

	/// <summary>
	/// Class based frequency shaping CR1 offsets.
	/// </summary>
	public ClassBasedFrequencyOffset CBFS_CR1Offsets { get; set; }

	/// <summary>
	/// Class based frequency shaping CR2 offsets.
	/// </summary>
	public ClassBasedFrequencyOffset CBFS_CR2Offsets { get; set; }

	/// <summary>
	/// Streaming (SBSS) settings.
	/// </summary>
	public Sbss Sbss { get; set; }
}
