namespace Component.DigitalAssistant.Models;

/// <summary>
/// Settings for one streaming source.
/// </summary>
public class SbssStreamingSettings
{
	/// <summary>
	/// Gain offsets per band.
	/// </summary>
	public IEnumerable<uint> GainOffsets { get; set; }

	/// <summary>
	/// Microphone attenuation step.
	/// </summary>
	public int? MicAttenuation { get; set; }

	/// <summary>
	/// Whether microphone attenuation is enabled.
	/// </summary>
	public bool? MicAttenuationEnable { get; set; }
}
