using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Tests;

/// <summary>
/// The data logging of the fake hearing aid's left side: a ring of fit packets, newest first.
/// </summary>
internal sealed class FakeWellbeingExtension : IWellbeingExtension
{
    public uint OperationTimeCounter { get; set; } = 100;
    public List<FitPacketDto> Packets { get; } = new();
    public DataLoggingWellbeingDto Snapshot { get; set; } = new() { MobilityClassRelaxing = 40, StepCounter = 500 };
    public long ResetTimeStamp { get; set; } = 1_700_000_000;
    public bool OwnVoiceTrained { get; set; } = true;

    public Task<Side> GetReadoutSide() => Task.FromResult(Side.Left);
    public Task<bool> IsStepCounterSupportedAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(true);
    public Task<bool> IsOwnVoiceDetectionSupportedAsync(Side side) => Task.FromResult(true);
    public Task<bool> GetOwnVoiceDetectionTrainingSuccessfulAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(OwnVoiceTrained);
    public Task<DataLoggingWellbeingDto> GetSnapshotMobilityClassesAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(Snapshot);
    public Task<long> GetDataLoggingResetTimeStampAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(ResetTimeStamp);
    public Task<uint> GetOperationTimeCounterAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(OperationTimeCounter);
    public Task<uint> GetLatestFitMinuteAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(3u);
    public Task<FitPacketDto> GetFitPacketAsync(Side side, uint offset, CancellationToken cancellationToken) =>
        Task.FromResult(offset < Packets.Count ? Packets[(int)offset] : null);

    /// <summary>
    /// Logs one more packet of fifteen minutes of the class, steps counting up from firstSteps.
    /// </summary>
    public void Log(uint packetNumber, uint mobilityClass, uint firstSteps)
    {
        OperationTimeCounter++;
        Packets.Insert(0, new FitPacketDto
        {
            PacketNumber = packetNumber,
            FitPackages = Enumerable.Range(0, 15).Select(i => new FitPacketPackageDto { MobilityClass = mobilityClass, StepCounter = firstSteps + (uint)i }).ToList()
        });
    }
}
