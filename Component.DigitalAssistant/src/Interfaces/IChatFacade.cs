using Component.DigitalAssistant.Facade.Payload;
using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// The dialog engine's side of the chat: solutions to apply, hearing-aid readouts and styles.
/// </summary>
public interface IChatFacade
{
    /// <summary>
    /// Applies a solution: payload, processing title and text, texts shown when done, action, secondary text.
    /// </summary>
    Func<ResponsePayload, string, string, List<string>, SolutionAction, string, Task> ProcessSolution { get; set; }

    /// <summary>
    /// Called with each completed hearing-aid readout.
    /// </summary>
    Func<ContextInformation, Task> ReadoutComplete { get; set; }

    void SaveDigitalAssistantRootNode(DigitalAssistantNode node);

    /// <summary>
    /// Reads the hearing aid; null when no hearing aid can be read.
    /// </summary>
    Task<ContextInformation> GetHiContext();

    Task ChangeStyle(string style);
}
