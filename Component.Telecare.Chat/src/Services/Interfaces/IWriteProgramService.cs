using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// Switches the hearing aids to a program; the app implements it.
/// </summary>
public interface IWriteProgramService
{
    Task<bool> WriteProgramAsync(ProgramId programId);
}
