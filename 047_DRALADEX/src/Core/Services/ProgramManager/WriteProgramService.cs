using Component.Telecare.Chat.Services.Interfaces;

namespace DRALADEX.Core.Services.ProgramManager;

/// <summary>
/// WriteProgramService of the app.
/// </summary>
public class WriteProgramService
{
}
