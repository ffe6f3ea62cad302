using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// The hearing aids' programs by slot; the app implements it.
/// </summary>
public interface IProgramUtilities
{
    int GetNumberOfPrograms();

    string GetProgramName(int programSlot);

    ProgramId GetProgramId(int programSlot);
}
