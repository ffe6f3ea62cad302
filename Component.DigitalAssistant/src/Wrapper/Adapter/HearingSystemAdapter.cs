using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Component.HearingAidConnection.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using StreamingSource = Component.DigitalAssistant.Models.StreamingSource;

namespace Component.DigitalAssistant.Wrapper.Adapter;

/// <summary>
/// Reaches the connected hearing system's digital assistant through the app's Bluetooth hearing system.
/// </summary>
public class HearingSystemAdapter : IHearingSystemAdapter
{
    private static readonly Side[] Sides = { Side.Left, Side.Right };
    private readonly IBleHearingSystemProvider _hearingSystemProvider;

    public HearingSystemAdapter(IBleHearingSystemProvider hearingSystemProvider)
    {
        _hearingSystemProvider = hearingSystemProvider;
    }

    public bool UseMockHiConnection { get; set; }

    public async Task<StreamingSource> GetStreamingSource()
    {
        var side = FirstConnectedSide();
        var status = side is null ? null : await HearingSystem.DigitalAssistant().GetStreamingStatusAsync(side.Value, CancellationToken.None);
        return status?.StreamingSource switch
        {
            ActiveStreamedSource.Telephone => StreamingSource.Telephone,
            ActiveStreamedSource.TV => StreamingSource.TV,
            ActiveStreamedSource.Audio => StreamingSource.Audio,
            _ => StreamingSource.None
        };
    }

    public async Task<string> GetFirmwareVersion()
    {
        var side = FirstConnectedSide();
        return side is null ? null : (await HearingSystem.FirmwareVersion().GetAsync(side.Value))?.ToString();
    }

    public async Task<string> GetDigitalAssistantGuidAsync()
    {
        var side = FirstConnectedSide();
        return side is null ? null : (await HearingSystem.DigitalAssistant().GetIdAsync(side.Value, CancellationToken.None)).ToString();
    }

    public async Task<HiSettingsContext> GetHiSettingsContextAsync()
    {
        var side = FirstConnectedSide();
        if (side is null)
        {
            return null;
        }

        var context = await GetContextInformationAsync(side.Value);
        if (context is null)
        {
            return null;
        }

        return new HiSettingsContext
        {
            DigitalAssistantStatus = new DigitalAssistantStatus
            {
                DigitalAssistantSettingsChanged = context.DigitalAssistantSettingsChanged,
                DigitalAssistantGUID = context.DigitalAssistantGuid.ToString()
            },
            ActorSettings = new ActorSettings
            {
                NaturalFocusStrength = context.NaturalFocusStrengthPreset,
                OwnVoiceStrength = context.OvdStrength,
                CBFS_GainOffsets = Offsets(context.CbfsGainOffsetsCar, context.CbfsGainOffsetsMusic, context.CbfsGainOffsetsChallenging, context.CbfsGainOffsetsRelax),
                CBFS_CR1Offsets = Offsets(context.CbfsCr1OffsetsCar, context.CbfsCr1OffsetsMusic, context.CbfsCr1OffsetsChallenging, context.CbfsCr1OffsetsRelax),
                CBFS_CR2Offsets = Offsets(context.CbfsCr2OffsetsCar, context.CbfsCr2OffsetsMusic, context.CbfsCr2OffsetsChallenging, context.CbfsCr2OffsetsRelax),
                Sbss = new Sbss
                {
                    NearEndListeningEnhancementUserDisable = context.NearEndListeningEnhancementUserDisable,
                    Audio = new SbssStreamingSettings { GainOffsets = context.SbssGainOffsetAudio, MicAttenuation = context.SbssMicAttenuationForAudioStreaming, MicAttenuationEnable = context.SbssMicAttenuationForAudioStreamingEnable },
                    TV = new SbssStreamingSettings { GainOffsets = context.SbssGainOffsetTv, MicAttenuation = context.SbssMicAttenuationForTvStreaming, MicAttenuationEnable = context.SbssMicAttenuationForTvStreamingEnable },
                    Telephone = new SbssStreamingSettings { GainOffsets = context.SbssGainOffsetTelephone, MicAttenuation = context.SbssMicAttenuationForTelephoneStreaming, MicAttenuationEnable = context.SbssMicAttenuationForTelephoneStreamingEnable }
                }
            }
        };
    }

    public async Task<bool> SetActorSettingsAsync(ActorSettings actorSettings)
    {
        var sides = ConnectedSides().ToList();
        var written = sides.Count > 0;
        foreach (var side in sides)
        {
            await GetContextInformationAsync(side);
            written &= await HearingSystem.DigitalAssistant().SetActorSettingsAsync(actorSettings, side, CancellationToken.None);
        }

        return written;
    }

    public async Task ResetChangedAsync()
    {
        foreach (var side in ConnectedSides())
        {
            await HearingSystem.DigitalAssistant().ResetChangedAsync(side, CancellationToken.None);
        }
    }

    private IHearingSystem HearingSystem => _hearingSystemProvider.BleHearingSystem;

    /// <summary>
    /// The side's assistant context in its current program; a side's settings are written after it
    /// was read, as the simulated hearing aid needs.
    /// </summary>
    private async Task<DigitalAssistantContextInformationDto> GetContextInformationAsync(Side side)
    {
        var programId = await HearingSystem.GetExtension<IProgramExtension>().GetAsync(side);
        return await HearingSystem.DigitalAssistant().GetContextInformationAsync(side, (int)programId, CancellationToken.None);
    }

    /// <summary>
    /// None when no hearing system is there; while the mock connection is on, every side the hearing
    /// system has counts as connected.
    /// </summary>
    private IEnumerable<Side> ConnectedSides()
    {
        if (HearingSystem is null)
        {
            return Enumerable.Empty<Side>();
        }

        return Sides.Where(side => HearingSystem.HasSide(side)
                                   && (UseMockHiConnection || HearingSystem.DeviceState().GetConnectionStatus(side) == ConnectionStatus.Connected));
    }

    private Side? FirstConnectedSide()
    {
        return ConnectedSides().Select(side => (Side?)side).FirstOrDefault();
    }

    private static ClassBasedFrequencyOffset Offsets(IDictionary<ClassBasedFrequencyBands, int> car, IDictionary<ClassBasedFrequencyBands, int> music,
        IDictionary<ClassBasedFrequencyBands, int> challenging, IDictionary<ClassBasedFrequencyBands, int> relax)
    {
        return new ClassBasedFrequencyOffset { Car = Bands(car), Music = Bands(music), Challenging = Bands(challenging), Relax = Bands(relax) };
    }

    /// <summary>
    /// The offset bands carry the same numbers as the hearing aid's bands.
    /// </summary>
    private static IDictionary<ClassBasedFrequencyOffsetBands, int> Bands(IDictionary<ClassBasedFrequencyBands, int> bands)
    {
        return bands?.ToDictionary(band => (ClassBasedFrequencyOffsetBands)(int)band.Key, band => band.Value);
    }
}
