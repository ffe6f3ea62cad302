namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant;

/// <summary>
///     Air conditioning frequency points.
/// </summary>
public enum AirConditionFrequencyPoints
{
	/// <summary>
	///     None.
	/// </summary>
	None,

	/// <summary>
	///     Frequency125Hz.
	/// </summary>
	Frequency125Hz,

	/// <summary>
	///     Frequency250Hz.
	/// </summary>
	Frequency250Hz,

	/// <summary>
	///     Frequency500Hz.
	/// </summary>
	Frequency500Hz,

	/// <summary>
	///     Frequency750Hz.
	/// </summary>
	Frequency750Hz,

	/// <summary>
	///     Frequency1000Hz.
	/// </summary>
	Frequency1000Hz,

	/// <summary>
	///     Frequency1500Hz.
	/// </summary>
	Frequency1500Hz,

	/// <summary>
	///     Frequency2000Hz.
	/// </summary>
	Frequency2000Hz,

	/// <summary>
	///     Frequency3000Hz.
	/// </summary>
	Frequency3000Hz,

	/// <summary>
	///     Frequency4000Hz.
	/// </summary>
	Frequency4000Hz,

	/// <summary>
	///     Frequency6000Hz.
	/// </summary>
	Frequency6000Hz,

	/// <summary>
	///     Frequency8000Hz.
	/// </summary>
	Frequency8000Hz,
}
