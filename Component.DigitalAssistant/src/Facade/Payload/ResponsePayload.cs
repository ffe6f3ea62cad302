using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Facade.Payload;

/// <summary>
/// A solution of the dialog: the settings to write and the backend state after it.
/// </summary>
public class ResponsePayload
{
    public ActorSettings ActorSettings { get; set; }

    public object BackendState { get; set; }
}
