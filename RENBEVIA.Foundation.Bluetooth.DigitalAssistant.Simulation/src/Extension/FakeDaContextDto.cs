/*
 * Builds a simulated digital-assistant context in three stages. The constructor fills every
 * property with fixed defaults. CreateAsync then reads the current volume slider for the requested
 * side and stamps the ruleset version fields. ApplyActorSettings can afterwards overwrite selected
 * values from incoming actor settings. The class-based offset dictionaries created in the
 * constructor are edited in place by the Update methods, so they must already hold their band
 * keys: an incoming band that has no matching entry is dropped, not added.
 */
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using System.Threading.Tasks;
using System.Collections.Generic;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using System.Threading;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.DigitalAssistant.Models;
using System.Linq;
using System;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Extension;

/// <summary>
/// The constructor is protected, so outside code gets instances through CreateAsync, while
/// subclasses can reuse the same defaults by chaining to it.
/// </summary>
public class FakeDaContextDto : DigitalAssistantContextInformationDto
{
    protected FakeDaContextDto()
    {
        HiShellType = "ReceiverInCanal";
        IsSuperPowerHi = false;
        AcpEarhook = "ERUDome";
        AcpEarMold = "EarmoldNone";
        AcpVent = "ClickSleeve_UnVented_RIC";
        ReceiverTypePreset = "S_Left";
        SystemOperationTime = 75;
        IsNaturalFocusAvailable = false;
        IsCbfsEnabled = true;
        MicMode = "AutoNfcSelDirAdap";
        IsOvdApplicationEnabled = false;
        IsOvdTrainingSuccessful = false;
        RegionBeamEnabled = false;
        SbssEnable = true;
        NearEndListeningEnhancementAvailable = true;
        // AirConditioningValues builds a new dictionary on each call, with all eleven audiogram
        // points set to 40.
        AudiogramAc = new AudiogramAirCondition(AirConditioningValues());
        AudiogramDataAvailable = true;
        ExperienceLevel = "Experienced";
        NaturalFocusStrengthPreset = "Step04";
        OvdStrength = "Set3";
        // Each of the twelve Cbfs dictionaries comes from its own factory call, so they are
        // separate instances. A later in-place update to one scenario, such as Car, does not alter
        // Relax, Challenging or Music.
        CbfsGainOffsetsRelax = GainOffsets();
        CbfsGainOffsetsChallenging = GainOffsets();
        CbfsGainOffsetsMusic = GainOffsets();
        CbfsGainOffsetsCar = GainOffsets();
        CbfsCr1OffsetsRelax = Cr1Offsets();
        CbfsCr1OffsetsChallenging = Cr1Offsets();
        CbfsCr1OffsetsMusic = Cr1Offsets();
        CbfsCr1OffsetsCar = Cr1Offsets();
        CbfsCr2OffsetsRelax = Cr2Offsets();
        CbfsCr2OffsetsChallenging = Cr2Offsets();
        CbfsCr2OffsetsMusic = Cr2Offsets();
        CbfsCr2OffsetsCar = Cr2Offsets();
        NearEndListeningEnhancementUserDisable = true;
        // Each of the three streaming sources starts with twelve gain offsets of 5. Only the mic
        // attenuation differs between them: 7 for audio, 5 for telephone and 4 for TV.
        SbssGainOffsetAudio = new uint[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 };
        SbssMicAttenuationForAudioStreamingEnable = true;
        SbssMicAttenuationForAudioStreaming = 7;
        SbssGainOffsetTelephone = new uint[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 };
        SbssMicAttenuationForTelephoneStreamingEnable = true;
        SbssMicAttenuationForTelephoneStreaming = 5;
        SbssGainOffsetTv = new uint[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 };
        SbssMicAttenuationForTvStreamingEnable = true;
        SbssMicAttenuationForTvStreaming = 4;
        IsDigitalAssistantEnabled = true;
        DigitalAssistantSettingsChanged = false;
        // 44 entries of 6 followed by 4 entries of 63 make a 48-element list. PhysicalGains below
        // uses the same 44 + 4 layout with 10 and 64.
        GainLimitOffsets = Enumerable.Repeat(GainValue.Create(6), 44)
                                     .Concat(Enumerable.Repeat(GainValue.Create(63), 4))
                                     .ToList();
        PhysicalGains = Enumerable.Repeat(GainValue.Create(10), 44)
                                  .Concat(Enumerable.Repeat(GainValue.Create(64), 4))
                                  .ToList();
        BroadbandGainLimit = GainValue.Create(43);
        SignalRoutingSbssActiveStreamedSource = ActiveStreamedSource.Telephone;
        // The four band levels rise from 123 to 148.
        DigitalAssistantFourBandLevelMeter = new FourBandLevelMeter
        {
            FourBandLevels = new Dictionary<FourBandLevel, int>
            {
                { FourBandLevel.Level01, 123 },
                { FourBandLevel.Level02, 130 },
                { FourBandLevel.Level03, 139 },
                { FourBandLevel.Level04, 148 }
            }
        };
        IsNaturalFocusActivated = false;
        SnapshotClasses = 6;
        SnapshotLevels = 8;
        SnapshotEstimatedSnr = 2;
        SnapshotWindActivity = 0;
    }
    
    /// <summary>
    /// Awaiting the fill means the returned object already carries CurrentVcPosition. A cancelled
    /// token or a failing volume read surfaces as an exception from this call, so no half-filled
    /// instance is handed out.
    /// </summary>
    public static async Task<FakeDaContextDto> CreateAsync(IHearingSystem hearingSystem,
                                                           Side side,
                                                           CancellationToken cancelToken) =>
        await new FakeDaContextDto().FillHearingSystemInformationAsync(hearingSystem, side, cancelToken);

    protected async Task<FakeDaContextDto> FillHearingSystemInformationAsync(IHearingSystem hearingSystem, Side side,
                                                                                CancellationToken cancellationToken)
    {
        var volume = await hearingSystem.Volume().GetAsync(side, cancellationToken);
        // A null slider value falls back to position 8: a SliderValue of 3 gives 3, and null gives
        // 8.
        CurrentVcPosition = volume.SliderValue ?? 8;
        FillFapiRuleSetInfo();

        // It returns the same instance, so CreateAsync can hand the filled object straight back to
        // its caller.
        return this;
    }

    /// <summary>
    /// It writes one constant to all four version components; nothing here is read from the hearing
    /// system.
    /// </summary>
    protected void FillFapiRuleSetInfo()
    {
        FapiRulesetVersionInfoBuild = 32767;
        FapiRulesetVersionInfoMajor = 32767;
        FapiRulesetVersionInfoMinor = 32767;
        FapiRulesetVersionInfoRevision = 32767;
    }

    /// <summary>
    /// Eight bands, each set to 38. Every call returns a new dictionary, which keeps the scenario
    /// properties from sharing one instance.
    /// </summary>
    static Dictionary<ClassBasedFrequencyBands, int> GainOffsets() => new()
    {
        { ClassBasedFrequencyBands.Band01, 38},
        { ClassBasedFrequencyBands.Band02, 38},
        { ClassBasedFrequencyBands.Band03, 38},
        { ClassBasedFrequencyBands.Band04, 38},
        { ClassBasedFrequencyBands.Band05, 38},
        { ClassBasedFrequencyBands.Band06, 38},
        { ClassBasedFrequencyBands.Band07, 38},
        { ClassBasedFrequencyBands.Band08, 38}
    };

    /// <summary>
    /// Eight bands, all 0, in a new dictionary on each call.
    /// </summary>
    static Dictionary<ClassBasedFrequencyBands, int> Cr1Offsets() => new()
    {
        { ClassBasedFrequencyBands.Band01, 0},
        { ClassBasedFrequencyBands.Band02, 0},
        { ClassBasedFrequencyBands.Band03, 0},
        { ClassBasedFrequencyBands.Band04, 0},
        { ClassBasedFrequencyBands.Band05, 0},
        { ClassBasedFrequencyBands.Band06, 0},
        { ClassBasedFrequencyBands.Band07, 0},
        { ClassBasedFrequencyBands.Band08, 0}
    };

    /// <summary>
    /// Eight bands, all 52, in a new dictionary on each call.
    /// </summary>
    static Dictionary<ClassBasedFrequencyBands, int> Cr2Offsets() => new()
    {
        { ClassBasedFrequencyBands.Band01, 52},
        { ClassBasedFrequencyBands.Band02, 52},
        { ClassBasedFrequencyBands.Band03, 52},
        { ClassBasedFrequencyBands.Band04, 52},
        { ClassBasedFrequencyBands.Band05, 52},
        { ClassBasedFrequencyBands.Band06, 52},
        { ClassBasedFrequencyBands.Band07, 52},
        { ClassBasedFrequencyBands.Band08, 52}
    };

    static Dictionary<AirConditionFrequencyPoints, int> AirConditioningValues() => new()
    {
        { AirConditionFrequencyPoints.Frequency125Hz, 40},
        { AirConditionFrequencyPoints.Frequency250Hz, 40},
        { AirConditionFrequencyPoints.Frequency500Hz, 40},
        { AirConditionFrequencyPoints.Frequency750Hz, 40},
        { AirConditionFrequencyPoints.Frequency1000Hz, 40},
        { AirConditionFrequencyPoints.Frequency1500Hz, 40},
        { AirConditionFrequencyPoints.Frequency2000Hz, 40},
        { AirConditionFrequencyPoints.Frequency3000Hz, 40},
        { AirConditionFrequencyPoints.Frequency4000Hz, 40},
        { AirConditionFrequencyPoints.Frequency6000Hz, 40},
        { AirConditionFrequencyPoints.Frequency8000Hz, 40}
    };

    /// <summary>
    /// Each section is applied only when present. Null offset groups, a null Sbss, and null or
    /// whitespace strength strings leave the current values unchanged, so callers can send partial
    /// settings. The sections write to separate properties, so their order does not change the
    /// result.
    /// </summary>
    public void ApplyActorSettings(ActorSettings actorSettings)
    {
        if (actorSettings.CBFS_CR1Offsets != null)
            UpdateCbfsCr1Offsets(actorSettings.CBFS_CR1Offsets);
        if (actorSettings.CBFS_CR2Offsets != null)
            UpdateCbfsCr2Offsets(actorSettings.CBFS_CR2Offsets);
        if (actorSettings.CBFS_GainOffsets != null)
            UpdateGainOffsets(actorSettings.CBFS_GainOffsets);
        if (actorSettings.Sbss != null)
            UpdateSbss(actorSettings.Sbss);
        if (!string.IsNullOrWhiteSpace(actorSettings.NaturalFocusStrength))
            NaturalFocusStrengthPreset = actorSettings.NaturalFocusStrength;
        if (!string.IsNullOrWhiteSpace(actorSettings.OwnVoiceStrength))
            OvdStrength = actorSettings.OwnVoiceStrength;
    }

    /// <summary>
    /// The four scenarios are merged independently. A null scenario keeps its current dictionary
    /// and values.
    /// </summary>
    void UpdateCbfsCr1Offsets(ClassBasedFrequencyOffset cbfsCr1Offsets)
    {
        if (cbfsCr1Offsets.Car != null)
            UpdateOffsets(CbfsCr1OffsetsCar, cbfsCr1Offsets.Car);
        if (cbfsCr1Offsets.Music != null)
            UpdateOffsets(CbfsCr1OffsetsMusic, cbfsCr1Offsets.Music);
        if (cbfsCr1Offsets.Challenging != null)
            UpdateOffsets(CbfsCr1OffsetsChallenging, cbfsCr1Offsets.Challenging);
        if (cbfsCr1Offsets.Relax != null)
            UpdateOffsets(CbfsCr1OffsetsRelax, cbfsCr1Offsets.Relax);
    }

    /// <summary>
    /// Merges incoming values into the existing dictionary by converting each key through its
    /// underlying numeric value, not its name. A converted key that has no entry in actual is
    /// skipped, so the set of bands never grows. Example: if actual holds Band02 = 38 and an
    /// incoming key converts to Band02 with value 40, actual[Band02] becomes 40 and the other bands
    /// keep their values.
    /// </summary>
    private static void UpdateOffsets(IDictionary<ClassBasedFrequencyBands, int> actual, IDictionary<ClassBasedFrequencyOffsetBands, int> incoming)
    {
        foreach (var incomingKey in incoming.Keys)
        {
            // Enum.ToObject accepts any integral value, including values not defined in
            // ClassBasedFrequencyBands, which is why the ContainsKey check follows.
            var actualKey = (ClassBasedFrequencyBands)Enum.ToObject(typeof(ClassBasedFrequencyBands), incomingKey);
            if (actual.ContainsKey(actualKey))
                actual[actualKey] = incoming[incomingKey];
        }
    }

    /// <summary>
    /// This uses the same per-scenario merge as the CR1 offsets, applied to the CR2 dictionaries.
    /// </summary>
    void UpdateCbfsCr2Offsets(ClassBasedFrequencyOffset cbfsCr2Offsets)
    {
        if (cbfsCr2Offsets.Car != null)
            UpdateOffsets(CbfsCr2OffsetsCar, cbfsCr2Offsets.Car);
        if (cbfsCr2Offsets.Music != null)
            UpdateOffsets(CbfsCr2OffsetsMusic, cbfsCr2Offsets.Music);
        if (cbfsCr2Offsets.Challenging != null)
            UpdateOffsets(CbfsCr2OffsetsChallenging, cbfsCr2Offsets.Challenging);
        if (cbfsCr2Offsets.Relax != null)
            UpdateOffsets(CbfsCr2OffsetsRelax, cbfsCr2Offsets.Relax);
    }

    /// <summary>
    /// This uses the same per-scenario merge, applied to the gain offset dictionaries.
    /// </summary>
    void UpdateGainOffsets(ClassBasedFrequencyOffset cbfsGainOffsets)
    {

        if (cbfsGainOffsets.Car != null)
            UpdateOffsets(CbfsGainOffsetsCar, cbfsGainOffsets.Car);
        if (cbfsGainOffsets.Music != null)
            UpdateOffsets(CbfsGainOffsetsMusic, cbfsGainOffsets.Music);
        if (cbfsGainOffsets.Challenging != null)
            UpdateOffsets(CbfsGainOffsetsChallenging, cbfsGainOffsets.Challenging);
        if (cbfsGainOffsets.Relax != null)
            UpdateOffsets(CbfsGainOffsetsRelax, cbfsGainOffsets.Relax);
    }

    /// <summary>
    /// The HasValue check governs only the assignment directly after it. The Audio, TV and
    /// Telephone blocks run whether or not NearEndListeningEnhancementUserDisable was supplied.
    /// </summary>
    void UpdateSbss(Sbss sbss)
    {
        if (sbss.NearEndListeningEnhancementUserDisable.HasValue)
            NearEndListeningEnhancementUserDisable = sbss.NearEndListeningEnhancementUserDisable.Value;

            // Gain offset arrays are replaced as whole references rather than merged element by
            // element, unlike the Cbfs dictionaries. Attenuation and its enable flag are each
            // updated only when present.
            if (sbss.Audio != null)
            {
                if (sbss.Audio.GainOffsets != null)
                    SbssGainOffsetAudio = sbss.Audio.GainOffsets;
                if (sbss.Audio.MicAttenuation.HasValue)
                    SbssMicAttenuationForAudioStreaming = sbss.Audio.MicAttenuation.Value;
                if (sbss.Audio.MicAttenuationEnable.HasValue)
                    SbssMicAttenuationForAudioStreamingEnable = sbss.Audio.MicAttenuationEnable.Value;
            }

            if (sbss.TV != null)
            {
                if (sbss.TV.GainOffsets != null)
                    SbssGainOffsetTv = sbss.TV.GainOffsets;
                if (sbss.TV.MicAttenuation.HasValue)
                    SbssMicAttenuationForTvStreaming = sbss.TV.MicAttenuation.Value;
                if(sbss.TV.MicAttenuationEnable.HasValue)
                    SbssMicAttenuationForTvStreamingEnable = sbss.TV.MicAttenuationEnable.Value;
            }

            if (sbss.Telephone != null)
            {
                if (sbss.Telephone.GainOffsets != null)
                    SbssGainOffsetTelephone = sbss.Telephone.GainOffsets;
                if (sbss.Telephone.MicAttenuation.HasValue)
                    SbssMicAttenuationForTelephoneStreaming = sbss.Telephone.MicAttenuation.Value;
                if(sbss.Telephone.MicAttenuationEnable.HasValue)
                    SbssMicAttenuationForTelephoneStreamingEnable = sbss.Telephone.MicAttenuationEnable.Value;
            }
    }
}
