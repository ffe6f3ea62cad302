using Component.Telecare.Chat.Services.Interfaces;

namespace DRALADEX.Core.Services.ProgramManager;

/// <summary>
/// ProgramUtilities of the app.
/// </summary>
public class ProgramUtilities
{
}
