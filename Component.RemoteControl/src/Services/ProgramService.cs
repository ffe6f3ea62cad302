using AsyncAwaitBestPractices;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Models;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Services;

/// <summary>
/// Keeps one stored row per program of the hearing aids, and reads and switches the current
/// program over Bluetooth; without Bluetooth the last known program stands.
/// </summary>
internal class ProgramService : BaseService, IProgramService
{
    private const int DefaultVolume = 8;
    private readonly IDatabaseStorageService _databaseStorageService;
    private List<Program> _programs = new();
    private ProgramId _currentProgramId;

    public ProgramService(IHearingSystemProvider hearingSystemProvider, IDatabaseStorageService databaseStorageService, ILogger<ProgramService> logger)
        : base(hearingSystemProvider, logger)
    {
        _databaseStorageService = databaseStorageService;
    }

    public event EventHandler<ProgramInfoChangedArgs> ProgramChangedByUser;

    public IEnumerable<ProgramListModel> Programs => _programs.Select(program => new ProgramListModel(string.Empty)
    {
        Program = program,
        ProgramId = program.ProgramID,
        ProgramName = program.UserDefinedName
    });

    public async Task<ProgramId> GetCurrentProgramIdAsync(Side side)
    {
        await LoadProgramsAsync();
        if (HearingSystemProvider.BluetoothConnected(side))
        {
            _currentProgramId = await BleHearingSystem.GetExtension<IProgramExtension>().GetAsync(side);
        }

        return _currentProgramId;
    }

    public async Task<bool> WriteAsync(ProgramId programId)
    {
        if (!HearingSystemProvider.BluetoothConnected(HearingSystemProvider.MasterSide))
        {
            Logger.LogInformation("WriteAsync(), program {ProgramId} not written, Bluetooth is not connected", programId);
            return false;
        }

        var written = await BleHearingSystem.GetExtension<IProgramExtension>().WriteAsync(programId, CancellationToken.None, ReceiverSide.Both);
        if (written)
        {
            _currentProgramId = programId;
            ProgramChangedByUser?.Invoke(this, new ProgramInfoChangedArgs(programId));
        }

        return written;
    }

    public async Task<Program?> GetCurrentProgram()
    {
        var programId = await GetCurrentProgramIdAsync(HearingSystemProvider.MasterSide);
        return _programs.FirstOrDefault(program => program.ProgramID == (int)programId);
    }

    public void UpdatePrograms(Program program)
    {
        _databaseStorageService.SaveEntry(program).SafeFireAndForget(exception => Logger.LogError(exception, "Unable to store program {ProgramId}", program.ProgramID));
    }

    /// <summary>
    /// Reads the stored rows once; when there are none yet, creates one per program the connected
    /// hearing aids have, looking through the program numbers until all are found.
    /// </summary>
    private async Task LoadProgramsAsync()
    {
        if (_programs.Count > 0)
        {
            return;
        }

        await _databaseStorageService.CreateTable<Program>();
        _programs = (await _databaseStorageService.GetEntries<Program>()).ToList();
        var masterSide = HearingSystemProvider.MasterSide;
        if (_programs.Count > 0 || !HearingSystemProvider.BluetoothConnected(masterSide))
        {
            return;
        }

        var programExtension = BleHearingSystem.GetExtension<IProgramExtension>();
        var numberOfPrograms = await programExtension.GetNumberOfProgramsAsync(masterSide);
        for (var programNumber = 0; _programs.Count < numberOfPrograms && programNumber < byte.MaxValue; programNumber++)
        {
            if (!await programExtension.HasProgramAsync(masterSide, (ProgramId)programNumber))
            {
                continue;
            }

            var program = new Program(DefaultVolume, DefaultVolume) { ProgramID = programNumber, IsSelectable = true };
            await _databaseStorageService.SaveEntry(program);
            _programs.Add(program);
        }
    }
}
