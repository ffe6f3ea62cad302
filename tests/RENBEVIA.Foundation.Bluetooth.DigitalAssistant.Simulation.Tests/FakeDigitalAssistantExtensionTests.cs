using Component.DigitalAssistant.Models;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Exceptions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Tests;

public class FakeDigitalAssistantExtensionTests : IClassFixture<SimulatedHearingSystem>
{
    private static readonly CancellationToken None = CancellationToken.None;
    private static readonly Guid SimulatedId = new("6c17120f-de10-4954-a794-a6479f9a6f48");
    private readonly IHearingSystem _hearingSystem;

    public FakeDigitalAssistantExtensionTests(SimulatedHearingSystem simulation)
    {
        _hearingSystem = simulation.HearingSystem;
    }

    private IDigitalAssistantExtension DigitalAssistant => _hearingSystem.DigitalAssistant();

    [Fact]
    public async Task Simulation_SeedsBothSidesOfTheFakeHearingSystem()
    {
        foreach (var side in new[] { Side.Left, Side.Right })
        {
            Assert.Equal(SimulatedId, await DigitalAssistant.GetIdAsync(side, None));
            Assert.True(await DigitalAssistant.IsAvailableAsync(side, None));
            Assert.True(await DigitalAssistant.IsEnabledAsync(side, None));
        }

        var streaming = await DigitalAssistant.GetStreamingStatusAsync(Side.Right, None);
        Assert.Equal((true, ActiveStreamedSource.None, ActiveStreamedSource.None, uint.MaxValue),
            (streaming.IsSbssEnabled, streaming.StreamingSource, streaming.LastStreamingSource, streaming.TimeSinceLastStreaming));
        Assert.Equal(0u, (await DigitalAssistant.GetHiTypeAsync(Side.Left, None)).IdentifiedCompanyCode);
    }

    [Fact]
    public async Task GetContextInformation_FillsFittingDefaultsAndTheVolume_AndRereadsTheRowEachTime()
    {
        var volume = await _hearingSystem.Volume().GetAsync(Side.Left, None);

        var context = await DigitalAssistant.GetContextInformationAsync(Side.Left, 1, None);

        Assert.Equal(volume.SliderValue ?? 8, context.CurrentVcPosition);
        Assert.Equal(SimulatedId, context.DigitalAssistantGuid);
        Assert.Equal(Enum.GetValues<AirConditionFrequencyPoints>().Skip(1), context.AudiogramAc.AirConditioningValues.Keys);
        Assert.Equal(139, context.DigitalAssistantFourBandLevelMeter.FourBandLevels[FourBandLevel.Level03]);

        await DigitalAssistant.ResetChangedAsync(Side.Left, None);
        Assert.False((await DigitalAssistant.GetContextInformationAsync(Side.Left, 1, None)).DigitalAssistantSettingsChanged);
        await DigitalAssistant.WasChangedAsync(Side.Left, None);
        Assert.Same(context, await DigitalAssistant.GetContextInformationAsync(Side.Left, 1, None));
        Assert.True(context.DigitalAssistantSettingsChanged);
    }

    [Fact]
    public async Task WasChanged_TurnsAClearedFlagTrueOnRead()
    {
        Assert.True(await DigitalAssistant.ResetChangedAsync(Side.Right, None));

        Assert.True(await DigitalAssistant.WasChangedAsync(Side.Right, None));
        Assert.True(await DigitalAssistant.WasChangedAsync(Side.Right, None));
    }

    [Fact]
    public async Task SetActorSettings_OverridesOnlyTheGivenSettings_MappingOffsetBandsByNumber_EvenBeforeTheSideIsRead()
    {
        Assert.True(await DigitalAssistant.SetActorSettingsAsync(new ActorSettings
        {
            NaturalFocusStrength = "Step02",
            OwnVoiceStrength = " ",
            CBFS_GainOffsets = new ClassBasedFrequencyOffset
            {
                Car = new Dictionary<ClassBasedFrequencyOffsetBands, int> { [ClassBasedFrequencyOffsetBands.Band03] = 12 }
            },
            Sbss = new Sbss { Telephone = new SbssStreamingSettings { MicAttenuation = 2 } }
        }, Side.Right, None));
        var context = await DigitalAssistant.GetContextInformationAsync(Side.Right, 1, None);

        Assert.Equal(("Step02", "Set3"), (context.NaturalFocusStrengthPreset, context.OvdStrength));
        Assert.Equal(12, context.CbfsGainOffsetsCar[ClassBasedFrequencyBands.Band03]);
        Assert.Equal(38, context.CbfsGainOffsetsCar[ClassBasedFrequencyBands.Band04]);
        Assert.Equal(38, context.CbfsGainOffsetsMusic[ClassBasedFrequencyBands.Band03]);
        Assert.Equal((2, true, 4), (context.SbssMicAttenuationForTelephoneStreaming,
            context.SbssMicAttenuationForTelephoneStreamingEnable, context.SbssMicAttenuationForTvStreaming));
    }

    [Fact]
    public async Task OtherSides_AreRejected()
    {
        await Assert.ThrowsAsync<InvalidSideException>(() => DigitalAssistant.GetContextInformationAsync(Side.BinauralLeftSide, 1, None));
        await Assert.ThrowsAsync<InvalidSideException>(() => DigitalAssistant.SetActorSettingsAsync(new ActorSettings(), Side.None, None));
    }
}
