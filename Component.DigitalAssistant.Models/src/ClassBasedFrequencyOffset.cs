namespace Component.DigitalAssistant.Models;

/// <summary>
/// Offsets per band for each sound class.
/// </summary>
public class ClassBasedFrequencyOffset
{
	/// <summary>
	/// Offsets for the car class.
	/// </summary>
	public IDictionary<ClassBasedFrequencyOffsetBands, int> Car { get; set; }

	/// <summary>
	/// Offsets for the music class.
	/// </summary>
	public IDictionary<ClassBasedFrequencyOffsetBands, int> Music { get; set; }

	/// <summary>
	/// Offsets for the challenging class.
	/// </summary>
	public IDictionary<ClassBasedFrequencyOffsetBands, int> Challenging { get; set; }

	/// <summary>
	/// Offsets for the relax class.
	/// </summary>
	public IDictionary<ClassBasedFrequencyOffsetBands, int> Relax { get; set; }
}
