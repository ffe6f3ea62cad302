using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// The dialog backend.
/// </summary>
public interface IDialogGraphService
{
    /// <summary>
    /// The dialog graph for the request; null when the backend has none.
    /// </summary>
    Task<DialogGraph> GetDigitalAssistantRootNode(DigitalAssistantNodeRequestModel request);
}
