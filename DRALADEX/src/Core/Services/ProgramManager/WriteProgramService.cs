using Component.HearingAidConnection.Abstractions;
using Component.Telecare.Chat.Services.Interfaces;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Core.Services.ProgramManager;

/// <summary>
/// Switches both hearing aids to a program over Bluetooth.
/// </summary>
public class WriteProgramService : IWriteProgramService
{
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly ILogger<WriteProgramService> _logger;

    /// <summary>
    /// Writes to the selected Bluetooth hearing aids.
    /// </summary>
    public WriteProgramService(IHearingSystemProvider hearingSystemProvider, ILogger<WriteProgramService> logger)
    {
        _hearingSystemProvider = hearingSystemProvider;
        _logger = logger;
    }

    /// <summary>
    /// True when the hearing aids took the program; false without a Bluetooth connection.
    /// </summary>
    public async Task<bool> WriteProgramAsync(ProgramId programId)
    {
        if (!_hearingSystemProvider.BluetoothConnected(_hearingSystemProvider.MasterSide))
        {
            _logger.LogInformation("Program {ProgramId} not written, Bluetooth is not connected", programId);
            return false;
        }

        return await _hearingSystemProvider.BleHearingSystem.GetExtension<IProgramExtension>()
            .WriteAsync(programId, CancellationToken.None, ReceiverSide.Both);
    }
}
