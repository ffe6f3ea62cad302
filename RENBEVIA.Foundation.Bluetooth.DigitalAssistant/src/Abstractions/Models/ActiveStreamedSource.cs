namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;

/// <summary>
///     The active streaming source.
/// </summary>
public enum ActiveStreamedSource
{
	/// <summary>
	///     The no streaming source is used.
	/// </summary>
	None,

	/// <summary>
	///     The phone is the active streaming source.
	/// </summary>
	Telephone,

	/// <summary>
	///     The tv is the active streaming source.
	/// </summary>
	TV,

	/// <summary>
	///     The audio is the active streaming source.
	/// </summary>
	Audio,
}
