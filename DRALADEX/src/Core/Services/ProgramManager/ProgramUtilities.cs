using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Models;
using Component.Telecare.Chat.Services.Interfaces;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Core.Services.ProgramManager;

/// <summary>
/// The programs of the hearing aids by slot: the programs the connected hearing aids have, in
/// program order (without a Bluetooth connection the programs the remote control stored), named
/// with the names the wearer gave them in the remote control.
/// </summary>
public class ProgramUtilities : IProgramUtilities
{
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly IDatabaseStorageService _databaseStorageService;

    /// <summary>
    /// Reads the hearing aids and the remote control's stored programs.
    /// </summary>
    public ProgramUtilities(IHearingSystemProvider hearingSystemProvider, IDatabaseStorageService databaseStorageService)
    {
        _hearingSystemProvider = hearingSystemProvider;
        _databaseStorageService = databaseStorageService;
    }

    /// <summary>
    /// The number of program slots.
    /// </summary>
    public int GetNumberOfPrograms() => LoadPrograms().Count;

    /// <summary>
    /// The wearer's name of the program in the slot.
    /// </summary>
    public string GetProgramName(int programSlot) => LoadPrograms()[programSlot].Name;

    /// <summary>
    /// The program in the slot.
    /// </summary>
    public ProgramId GetProgramId(int programSlot) => LoadPrograms()[programSlot].Id;

    private IReadOnlyList<(ProgramId Id, string Name)> LoadPrograms() => Task.Run(LoadProgramsAsync).GetAwaiter().GetResult();

    private async Task<IReadOnlyList<(ProgramId Id, string Name)>> LoadProgramsAsync()
    {
        await _databaseStorageService.CreateTable<Program>();
        var storedPrograms = (await _databaseStorageService.GetEntries<Program>()).ToList();
        var programIds = _hearingSystemProvider.BluetoothConnected(_hearingSystemProvider.MasterSide)
            ? await ReadProgramIdsAsync()
            : storedPrograms.Select(program => program.ProgramID).Distinct().Order().ToList();

        return programIds
            .Select(programId => ((ProgramId)programId, storedPrograms.FirstOrDefault(program => program.ProgramID == programId)?.UserDefinedName))
            .ToList();
    }

    /// <summary>
    /// Looks through the program numbers until every program of the master side is found.
    /// </summary>
    private async Task<List<int>> ReadProgramIdsAsync()
    {
        var masterSide = _hearingSystemProvider.MasterSide;
        var programExtension = _hearingSystemProvider.BleHearingSystem.GetExtension<IProgramExtension>();
        var numberOfPrograms = await programExtension.GetNumberOfProgramsAsync(masterSide);
        var programIds = new List<int>();
        for (var programNumber = 0; programIds.Count < numberOfPrograms && programNumber < byte.MaxValue; programNumber++)
        {
            if (await programExtension.HasProgramAsync(masterSide, (ProgramId)programNumber))
            {
                programIds.Add(programNumber);
            }
        }

        return programIds;
    }
}
