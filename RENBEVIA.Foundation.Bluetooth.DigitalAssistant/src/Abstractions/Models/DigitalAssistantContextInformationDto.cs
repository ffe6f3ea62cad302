using System.Text;
using Component.DigitalAssistant.Models;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;

/// <summary>
///     DigitalAssistantContextInformationDto.
/// </summary>
public class DigitalAssistantContextInformationDto
{
	/// <summary>
	///     Initializes a new instance of the <see cref="DigitalAssistantContextInformationDto" /> class.
	/// </summary>
	public DigitalAssistantContextInformationDto()
	{
		// Every FourBandLevel member, None included, gets a key, so the meter holds five entries
		// (None plus Level01 to Level04), each starting at 0. Adding a member to the enum adds a
		// key here with no other change.
		var fourBandLevels = Enum.GetValues(typeof(FourBandLevel)).Cast<FourBandLevel>();

		// The meter and its dictionary are created before the loop because the loop writes
		// straight into FourBandLevels. Reversing the order would dereference a null dictionary.
		DigitalAssistantFourBandLevelMeter = new FourBandLevelMeter
		{
			FourBandLevels = new Dictionary<FourBandLevel, int>(),
		};

		foreach (var level in fourBandLevels)
		{
			// Dictionary.Add throws on a duplicate key. Enum.GetValues returns each defined value
			// once, so this cannot throw unless the enum gains two names with the same value.
			DigitalAssistantFourBandLevelMeter.FourBandLevels.Add(level, 0);
		}

		// The audiogram gets one slot per AirConditionFrequencyPoints member, None included, which
		// gives twelve values: None plus eleven frequencies from 125 Hz to 8000 Hz.
		var airConditioningValues = Enum.GetValues(typeof(AirConditionFrequencyPoints)).Cast<AirConditionFrequencyPoints>();

		// A keyed dictionary is built first so there is exactly one entry per enum member.
		var airConditioningValuesAsDictionary = new Dictionary<AirConditionFrequencyPoints, int>();

		foreach (var value in airConditioningValues)
		{
			// Every audiogram point starts at -128 instead of 0, so an unfilled point can be told
			// apart from a real reading of 0.
			airConditioningValuesAsDictionary.Add(value, -128);
		}

		// AudiogramAirCondition keeps the keyed dictionary, None first.
		AudiogramAc = new AudiogramAirCondition(airConditioningValuesAsDictionary);

		// Both lists start empty and are filled to a fixed length below. Code that indexes into
		// them relies on that length.
		GainLimitOffsets = [];
		PhysicalGains = [];

		// Both lists always start with exactly 48 default GainValue entries, indexed 0 to 47.
		// Changing the count changes the length of both lists and of their dumps in ToString.
		for (var i = 0; i < 48; i++)
		{
			GainLimitOffsets.Add(new GainValue());
			PhysicalGains.Add(new GainValue());
		}

		//Cbfs
		var cbfsBands = Enum.GetValues(typeof(ClassBasedFrequencyBands)).Cast<ClassBasedFrequencyBands>();

		// This zero-filled template has nine keys: None plus Band01 to Band08.
		var cbfsBandValuesAsDictionary = new Dictionary<ClassBasedFrequencyBands, int>();

		foreach (var value in cbfsBands)
		{
			// Each band offset starts at 0 for every class and for both compression ratio sets.
			cbfsBandValuesAsDictionary.Add(value, 0);
		}

		// Each CBFS property gets its own copy of the template through the copy constructor.
		// Sharing one instance would let a write to one class or ratio show up in all twelve
		// properties.
		CbfsGainOffsetsRelax = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);
		CbfsGainOffsetsChallenging = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);
		CbfsGainOffsetsMusic = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);
		CbfsGainOffsetsCar = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);

		CbfsCr1OffsetsRelax = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);
		CbfsCr1OffsetsChallenging = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);
		CbfsCr1OffsetsMusic = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);
		CbfsCr1OffsetsCar = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);

		CbfsCr2OffsetsRelax = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);
		CbfsCr2OffsetsChallenging = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);
		CbfsCr2OffsetsMusic = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);
		CbfsCr2OffsetsCar = new Dictionary<ClassBasedFrequencyBands, int>(cbfsBandValuesAsDictionary);

		//SBSS gain offsets
		SbssGainOffsetAudio = [];
		// These sequences start empty, not null, so string.Join in ToString produces an empty list
		// instead of throwing.
		SbssGainOffsetTelephone = [];
		SbssGainOffsetTv = [];

		// Snapshots
		SnapshotOwnVoice = -1;
		// -1 marks a snapshot value that has not been read. SnapshotOwnVoice and the five region
		// beam floats all start there, while the uint snapshots keep their default of 0.
		RegionBeamEnabled = false;
		SnapshotRegionBeamConv = -1;
		SnapshotRegionBeamFrontal = -1;
		SnapshotRegionBeamLateral = -1;
		SnapshotRegionBeamSca = -1;
		SnapshotRegionBeamLis = -1;

		//SBSS Streaming
		SbssTimeSinceStreaming = -1;

	}

	/// <summary>
	///     gets or sets the digital assistant guid.
	/// </summary>
	public Guid DigitalAssistantGuid { get; set; }

	/// <summary>
	///     contains thresholds klassifier values.
	/// </summary>
	public FourBandLevelMeter DigitalAssistantFourBandLevelMeter { get; set; }

	/// <summary>
	///     indicates whether the digital assistant is enabled or not.
	/// </summary>
	public bool IsDigitalAssistantEnabled { get; set; }

	/// <summary>
	///     indicates whether the digital assistant setting changed or not.
	/// </summary>
	public bool DigitalAssistantSettingsChanged { get; set; }

	/// <summary>
	///     gets or sets the acp eah erhook scaling.
	/// </summary>
	public string AcpEarhook { get; set; }

	/// <summary>  
	///     gets or sets the acp ear mold scaling.
	/// </summary>
	public string AcpEarMold { get; set; }

	/// <summary>
	///     gets or sets the acp vent scaling.
	/// </summary>
	public string AcpVent { get; set; }

	/// <summary>
	///     gets or sets the Audiogram Ac.
	/// </summary>
	public AudiogramAirCondition AudiogramAc { get; set; }

	/// <summary>
	///     gets or sets if the audiogram data is available
	/// </summary>
	public bool AudiogramDataAvailable { get; set; }

	/// <summary>
	///     gets or sets the receiver type.
	/// </summary>

	public string ReceiverTypePreset { get; set; }

	/// <summary>
	///     gets or sets the TCGL (temporary current GL) limit.
	/// </summary>
	public GainValue BroadbandGainLimit { get; set; }

	/// <summary>
	///     gets or sets the gain limiter offsets.
	/// </summary>
	public List<GainValue> GainLimitOffsets { get; set; }

	/// <summary>
	///     gets or sets the physicial gain values.
	/// </summary>
	public List<GainValue> PhysicalGains { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether cbfs is enabled.
	/// </summary>
	public bool IsCbfsEnabled { get; set; }

	/// <summary>
	///     gets or sets the gain offsets relax.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsGainOffsetsRelax { get; set; }

	/// <summary>
	///     gets or sets the gain offsets challenging.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsGainOffsetsChallenging { get; set; }

	/// <summary>
	///     gets or sets the gain offsets music.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsGainOffsetsMusic { get; set; }

	/// <summary>
	///     gets or sets the gain offsets car.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsGainOffsetsCar { get; set; }

	/// <summary>
	///     gets or sets the compression ratio relax 1.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsCr1OffsetsRelax { get; set; }

	/// <summary>
	///     gets or sets the compression ratio offsets challenging 1.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsCr1OffsetsChallenging { get; set; }

	/// <summary>
	///     gets or sets the compression ratio offsets music 1.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsCr1OffsetsMusic { get; set; }

	/// <summary>
	///     gets or sets the compression ratio offest car 1.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsCr1OffsetsCar { get; set; }

	/// <summary>
	///     gets or sets the compression ratio offest relax 2.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsCr2OffsetsRelax { get; set; }

	/// <summary>
	///     gets or sets the compression ratio offset challenging 2.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsCr2OffsetsChallenging { get; set; }

	/// <summary>
	///     gets or sets the compression ratio offset music 2.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsCr2OffsetsMusic { get; set; }

	/// <summary>
	///     gets or sets the compression ratio offset car 2.
	/// </summary>
	public IDictionary<ClassBasedFrequencyBands, int> CbfsCr2OffsetsCar { get; set; }

	/// <summary>
	///     gets or sets the active classes.
	/// </summary>
	public uint SnapshotClasses { get; set; }

	/// <summary>
	///     gets or sets the Estimated SNR.
	/// </summary>
	public uint SnapshotEstimatedSnr { get; set; }

	/// <summary>
	///     gets or sets the Levels.
	/// </summary>
	public uint SnapshotLevels { get; set; }

	/// <summary>
	///     gets or sets the Wind Activity.
	/// </summary>
	public uint SnapshotWindActivity { get; set; }

	/// <summary>
	///     gets or sets the Own Voice.
	/// </summary>
	public int SnapshotOwnVoice { get; set; }

	/// <summary>
	///     gets or sets the Region Beam Conv.
	/// </summary>
	public float SnapshotRegionBeamConv { get; set; }

	/// <summary>
	///     gets or sets the Region Beam Frontal.
	/// </summary>
	public float SnapshotRegionBeamFrontal { get; set; }

	/// <summary>
	///     gets or sets the Region Beam Lateral.
	/// </summary>
	public float SnapshotRegionBeamLateral { get; set; }

	/// <summary>
	///     gets or sets the Region Beam Sca.
	/// </summary>
	public float SnapshotRegionBeamSca { get; set; }

	/// <summary>
	///     gets or sets the Region Beam Lis.
	/// </summary>
	public float SnapshotRegionBeamLis { get; set; }

	/// <summary>
	///     gets or sets the ExperienceLevel as string.
	/// </summary>
	public string ExperienceLevel { get; set; }

	/// <summary>
	///     gets or sets the BrandIdentifier.
	/// </summary>
	public EnumBrand BrandIdentifier { get; set; }

	/// <summary>
	///     gets or sets the system operation time in minutes.
	/// </summary>
	public uint SystemOperationTime { get; set; }

	/// <summary>
	///     gets or sets the hi shell type.
	/// </summary>
	public string HiShellType { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether super power switch is set to hi.
	/// </summary>
	public bool IsSuperPowerHi { get; set; }

	/// <summary>
	///     gets or sets the mic mode.
	/// </summary>
	public string MicMode { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether natural focus is available.
	/// </summary>
	public bool IsNaturalFocusAvailable { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether natural focus is activated.
	/// </summary>
	public bool IsNaturalFocusActivated { get; set; }

	/// <summary>
	///     gets or sets the natural focus strength preset.
	/// </summary>
	public string NaturalFocusStrengthPreset { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether ovd application is enabled.
	/// </summary>
	public bool IsOvdApplicationEnabled { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether ovd training is successful.
	/// </summary>
	public bool IsOvdTrainingSuccessful { get; set; }

	/// <summary>
	///     gets or sets the ovd strength.
	/// </summary>
	public string OvdStrength { get; set; }

	/// <summary>
	///     gets or sets the VC position.
	/// </summary>
	public int CurrentVcPosition { get; set; }

	/// <summary>
	///     gets or sets the Fapi Ruleset version info as major.
	/// </summary>
	public int FapiRulesetVersionInfoMajor { get; set; }

	/// <summary>
	///     gets or sets the Fapi Ruleset version info as minor.
	/// </summary>
	public int FapiRulesetVersionInfoMinor { get; set; }

	/// <summary>
	///     gets or sets the Fapi Ruleset version info as build.
	/// </summary>
	public int FapiRulesetVersionInfoBuild { get; set; }

	/// <summary>
	///     gets or sets the Fapi Ruleset version info as revision.
	/// </summary>
	public int FapiRulesetVersionInfoRevision { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether Access to SBSS streaming is enabled.
	/// </summary>
	public bool SbssEnable { get; set; }

	/// <summary>
	///     gets or sets the active streaming source.
	/// </summary>
	public ActiveStreamedSource SignalRoutingSbssActiveStreamedSource { get; set; }

	/// <summary>
	///     gets or sets the last streaming source.
	/// </summary>
	public ActiveStreamedSource SbssLastStreamingSource { get; set; }

	/// <summary>
	///     gets or sets the time since last streaming.
	/// </summary>
	public int SbssTimeSinceStreaming { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether NELE availability.
	/// </summary>
	public bool NearEndListeningEnhancementAvailable { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether NELE is disabled by user.
	/// </summary>
	public bool NearEndListeningEnhancementUserDisable { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether SBSS Mic attenuation for audio streaming is enable.
	/// </summary>
	public bool SbssMicAttenuationForAudioStreamingEnable { get; set; }

	/// <summary>
	///     gets or sets the SBSS Mic attenuation for audio streaming.
	/// </summary>
	public int SbssMicAttenuationForAudioStreaming { get; set; }

	/// <summary>
	///     gets or sets the SBSS Gain Offset for Audio (this value is in percent).
	/// </summary>
	public IEnumerable<uint> SbssGainOffsetAudio { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether SBSS Mic attenuation for TV streaming is enable.
	/// </summary>
	public bool SbssMicAttenuationForTvStreamingEnable { get; set; }

	/// <summary>
	///     gets or sets the SBSS Mic attenuation for TV streaming.
	/// </summary>
	public int SbssMicAttenuationForTvStreaming { get; set; }

	/// <summary>
	///     gets or sets the SBSS Gain Offset for TV (this values is in percent).
	/// </summary>
	public IEnumerable<uint> SbssGainOffsetTv { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether SBSS mic attenuation for phone streaming is enabled.
	/// </summary>
	public bool SbssMicAttenuationForTelephoneStreamingEnable { get; set; }

	/// <summary>
	///     gets or sets the SBSS mic attenuation for phone streaming.
	/// </summary>
	public int SbssMicAttenuationForTelephoneStreaming { get; set; }

	/// <summary>
	///     gets or sets the SBSS Gain Offset for telephone (this value is in percent).
	/// </summary>
	public IEnumerable<uint> SbssGainOffsetTelephone { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether Region Beam is enabled.
	/// </summary>
	public bool RegionBeamEnabled { get; set; }

	/// <summary>
	///     gets or sets a value indicating whether the OpenVent optimization is active..
	/// </summary>
	public bool OpenVentOptimizationActive { get; set; }

	/// <summary>
	///     gets or sets the number of channels deactivated by OpenVent optimization.
	/// </summary>
	public uint OpenVentOptimizationNumChannelsDeactivated { get; set; }

	/// <summary>
	///     Returns the context info as string.
	/// </summary>
	/// <returns>The context info as string.</returns>
	public override string ToString()
	{
		// The dump is one line of "Name: value;" pairs with no separator after the semicolons. It
		// reads the collections directly, so any of them set to null makes string.Join throw, and
		// a null AudiogramAc throws before that.
		var builder = new StringBuilder();
		builder.Append($"AcpEarHook: {AcpEarhook};");
		builder.Append($"AcpEarMold: {AcpEarMold};");
		builder.Append($"AcpVent: {AcpVent};");
		// This prints the twelve audiogram values in their stored order, with the None slot first.
		builder.Append($"AudiogramAc: {string.Join(",", AudiogramAc.AirConditioningValues)};");
		builder.Append($"AudiogramDataAvailable: {AudiogramDataAvailable};");
		// AudiogramDataAvailable appears twice in the output, so a parser that reads the dump by
		// name will see a duplicate key.
		builder.Append($"AudiogramDataAvailable: {AudiogramDataAvailable};");
		builder.Append($"BrandIdentifier: {BrandIdentifier};");
		builder.Append($"BroadbandGainLimit: {BroadbandGainLimit};");
		// Joining a dictionary formats each pair as "[Key, Value]". That text contains its own
		// comma, so splitting on "," does not separate the entries.
		builder.Append($"CbfsCr1OffsetsCar: {string.Join(",", CbfsCr1OffsetsCar)};");
		builder.Append($"CbfsCr1OffsetsChallenging: {string.Join(",", CbfsCr1OffsetsChallenging)};");
		builder.Append($"CbfsCr1OffsetsMusic: {string.Join(",", CbfsCr1OffsetsMusic)};");
		builder.Append($"CbfsCr1OffsetsRelax: {string.Join(",", CbfsCr1OffsetsRelax)};");
		builder.Append($"CbfsCr2OffsetsCar: {string.Join(",", CbfsCr2OffsetsCar)};");
		builder.Append($"CbfsCr2OffsetsChallenging: {string.Join(",", CbfsCr2OffsetsChallenging)};");
		builder.Append($"CbfsCr2OffsetsMusic: {string.Join(",", CbfsCr2OffsetsMusic)};");
		builder.Append($"CbfsCr2OffsetsRelax: {string.Join(",", CbfsCr2OffsetsRelax)};");
		builder.Append($"CbfsGainOffsetsCar: {string.Join(",", CbfsGainOffsetsCar)};");
		builder.Append($"CbfsGainOffsetsChallenging: {string.Join(",", CbfsGainOffsetsChallenging)};");
		builder.Append($"CbfsGainOffsetsMusic: {string.Join(",", CbfsGainOffsetsMusic)};");
		builder.Append($"CbfsGainOffsetsRelax: {string.Join(",", CbfsGainOffsetsRelax)};");
		builder.Append($"CurrentVcPosition: {CurrentVcPosition};");
		// This prints whatever FourBandLevelMeter.ToString returns, which is not part of this
		// type.
		builder.Append(
			$"DigitalAssistantFourBandLevelMeter: {DigitalAssistantFourBandLevelMeter};");
		builder.Append($"DigitalAssistantGuid: {DigitalAssistantGuid};");
		builder.Append($"DigitalAssistantSettingsChanged: {DigitalAssistantSettingsChanged};");
		builder.Append($"ExperienceLevel: {ExperienceLevel};");
		builder.Append($"FapiRulesetVersionInfoBuild: {FapiRulesetVersionInfoBuild};");
		builder.Append($"FapiRulesetVersionInfoMajor: {FapiRulesetVersionInfoMajor};");
		builder.Append($"FapiRulesetVersionInfoMinor: {FapiRulesetVersionInfoMinor};");
		builder.Append($"FapiRulesetVersionInfoRevision: {FapiRulesetVersionInfoRevision};");
		// Each of the 48 entries is written with GainValue.ToString.
		builder.Append($"GainLimitOffsets: {string.Join(",", GainLimitOffsets)};");
		builder.Append($"HiShellType: {HiShellType};");
		builder.Append($"IsCbfsEnabled: {IsCbfsEnabled};");
		builder.Append($"IsDigitalAssistantEnabled: {IsDigitalAssistantEnabled};");
		builder.Append($"IsNaturalFocusActivated: {IsNaturalFocusActivated};");
		builder.Append($"IsNaturalFocusAvailable: {IsNaturalFocusAvailable};");
		builder.Append($"IsOvdApplicationEnabled: {IsOvdApplicationEnabled};");
		builder.Append($"IsOvdTrainingSuccessful: {IsOvdTrainingSuccessful};");
		builder.Append($"IsSuperPowerHi: {IsSuperPowerHi};");
		builder.Append($"MicMode: {MicMode};");
		builder.Append($"NaturalFocusStrengthPreset: {NaturalFocusStrengthPreset};");
		builder.Append($"OpenVentOptimizationActive: {OpenVentOptimizationActive};");
		builder.Append($"OpenVentOptimizationNumChannelsDeactivated: {OpenVentOptimizationNumChannelsDeactivated};");
		builder.Append($"OvdStrength: {OvdStrength};");
		builder.Append($"PhysicalGains: {string.Join(",", PhysicalGains)};");
		builder.Append($"ReceiverTypePreset: {ReceiverTypePreset};");
		builder.Append($"RegionBeamEnabled: {RegionBeamEnabled};");
		builder.Append($"SnapshotClasses: {SnapshotClasses};");
		builder.Append($"SnapshotEstimatedSnr: {SnapshotEstimatedSnr};");
		builder.Append($"SnapshotLevels: {SnapshotLevels};");
		builder.Append($"SnapshotWindActivity: {SnapshotWindActivity};");
		builder.Append($"SnapshotOwnVoice: {SnapshotOwnVoice};");
		builder.Append($"SnapshotRegionBeamConv: {SnapshotRegionBeamConv};");
		builder.Append($"SnapshotRegionBeamFrontal: {SnapshotRegionBeamFrontal};");
		builder.Append($"SnapshotRegionBeamLateral: {SnapshotRegionBeamLateral};");
		builder.Append($"SnapshotRegionBeamSca: {SnapshotRegionBeamSca};");
		builder.Append($"SnapshotRegionBeamLis: {SnapshotRegionBeamLis};");
		builder.Append($"SystemOperationTime: {SystemOperationTime};");
		// SbssEnable, SbssLastStreamingSource and SbssTimeSinceStreaming are never written to this
		// dump.
		builder.Append($"SignalRoutingSbssActiveStreamedSource: {SignalRoutingSbssActiveStreamedSource};");
		builder.Append($"NearEndListeningEnhancementAvailable: {NearEndListeningEnhancementAvailable};");
		builder.Append($"NearEndListeningEnhancementUserDisable: {NearEndListeningEnhancementUserDisable};");
		builder.Append($"SbssMicAttenuationForAudioStreamingEnable: {SbssMicAttenuationForAudioStreamingEnable};");
		builder.Append($"SbssMicAttenuationForAudioStreaming: {SbssMicAttenuationForAudioStreaming};");
		builder.Append($"SbssGainOffsetAudio: {string.Join(",", SbssGainOffsetAudio)};");
		builder.Append($"SbssMicAttenuationForTvStreamingEnable: {SbssMicAttenuationForTvStreamingEnable};");
		builder.Append($"SbssMicAttenuationForTvStreaming: {SbssMicAttenuationForTvStreaming};");
		builder.Append($"SbssGainOffsetTv: {string.Join(",", SbssGainOffsetTv)};");
		builder.Append($"SbssMicAttenuationForTelephoneStreamingEnable: {SbssMicAttenuationForTelephoneStreamingEnable};");
		builder.Append($"SbssMicAttenuationForTelephoneStreaming: {SbssMicAttenuationForTelephoneStreaming};");
		builder.Append($"SbssGainOffsetTelephone: {string.Join(",", SbssGainOffsetTelephone)};");
		return builder.ToString();
	}
}
