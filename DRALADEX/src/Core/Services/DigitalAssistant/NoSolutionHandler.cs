using Component.DigitalAssistant.Interfaces;

namespace DRALADEX.Core.Services.DigitalAssistant;

/// <summary>
/// The app's handler of a dialog that found no solution.
/// </summary>
public class NoSolutionHandler : INoSolutionHandler
{
}
