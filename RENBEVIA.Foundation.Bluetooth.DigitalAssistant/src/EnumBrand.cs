namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant;

/// <summary>
///     EnumBrand.
/// </summary>
public enum EnumBrand
{
	/// <summary>
	///     Brivivia.
	/// </summary>
	Brivivia = 0,

	/// <summary>
	///     Torronix.
	/// </summary>
	Torronix,

	/// <summary>
	///     Midanex.
	/// </summary>
	Midanex,

	/// <summary>
	///     AudioService.
	/// </summary>
	AudioService,

	/// <summary>
	///     BriviviaMf.
	/// </summary>
	BriviviaMf,

	/// <summary>
	///     ZenveDorLimited.
	/// </summary>
	ZenveDorLimited,

	/// <summary>
	///     TorronixMf.
	/// </summary>
	TorronixMf,

	/// <summary>
	///     Jalledex.
	/// </summary>
	Jalledex,

	/// <summary>
	///     SyleVo.
	/// </summary>
	SyleVo,

	/// <summary>
	///     Drameza.
	/// </summary>
	Drameza,

	/// <summary>
	///     Alreza.
	/// </summary>
	Alreza,

	/// <summary>
	///     MiracleMf.
	/// </summary>
	MiracleMf,

	/// <summary>
	///     Quabevio.
	/// </summary>
	Quabevio,

	/// <summary>
	///     Melsalia.
	/// </summary>
	Melsalia,

	/// <summary>
	///     Test.
	/// </summary>
	Test,

	/// <summary>
	///     SiemensVibe.
	/// </summary>
	SiemensVibe,

	/// <summary>
	///     Invalid.
	/// </summary>
	Invalid,

	/// <summary>
	///     Unknown.
	/// </summary>
	Unknown,

	/// <summary>
	///     WhiteLabel.
	/// </summary>
	WhiteLabel,

	/// <summary>
	///     Telravio.
	/// </summary>
	Telravio,

	/// <summary>
	///     ViO.
	/// </summary>
	ViO,

	/// <summary>
	///     NorriVio.
	/// </summary>
	NorriVio,

	/// <summary>
	///     BriraBex.
	/// </summary>
	BriraBex,

	/// <summary>
	///     Obroto.
	/// </summary>
	Obroto,

	/// <summary>
	///     Valbeno.
	/// </summary>
	Valbeno,

	/// <summary>
	///     Optimus.
	/// </summary>
	Optimus,

	/// <summary>
	///     Dorridor.
	/// </summary>
	Dorridor,

	/// <summary>
	///     DraveNia.
	/// </summary>
	DraveNia,

	/// <summary>
	///     Neutral.
	/// </summary>
	Neutral = 32,
}
