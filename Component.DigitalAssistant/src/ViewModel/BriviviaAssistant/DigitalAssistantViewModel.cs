using Component.DigitalAssistant.Facade;

namespace Component.DigitalAssistant.ViewModel.BriviviaAssistant;

/// <summary>
/// The view model of the digital assistant's chat page (every brand but Evvidor, whose chat is the
/// wizard).
/// </summary>
public class DigitalAssistantViewModel : ChatViewModel
{
    /// <summary>
    /// Creates the view model on the assistant's facade.
    /// </summary>
    public DigitalAssistantViewModel(Func<IDigitalAssistantFacade> facade) : base(facade)
    {
    }
}
