namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant;

/// <summary>
///     ClassBasedFrequencyBands.
/// </summary>
public enum ClassBasedFrequencyBands
{
	/// <summary>
	///     None.
	/// </summary>
	None,

	/// <summary>
	///     Band01.
	/// </summary>
	Band01,

	/// <summary>
	///     Band02.
	/// </summary>
	Band02,

	/// <summary>
	///     Band03.
	/// </summary>
	Band03,

	/// <summary>
	///     Band04.
	/// </summary>
	Band04,

	/// <summary>
	///     Band05.
	/// </summary>
	Band05,

	/// <summary>
	///     Band06.
	/// </summary>
	Band06,

	/// <summary>
	///     Band07.
	/// </summary>
	Band07,

	/// <summary>
	///     Band08.
	/// </summary>
	Band08,
}
