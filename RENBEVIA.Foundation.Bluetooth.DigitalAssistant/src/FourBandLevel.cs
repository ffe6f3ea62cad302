namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant;

/// <summary>
///     FourBandLevel.
/// </summary>
public enum FourBandLevel
{
	/// <summary>
	///     None.
	/// </summary>
	None,

	/// <summary>
	///     Level01.
	/// </summary>
	Level01,

	/// <summary>
	///     Level02.
	/// </summary>
	Level02,

	/// <summary>
	///     Level03.
	/// </summary>
	Level03,

	/// <summary>
	///     Level04.
	/// </summary>
	Level04,
}
