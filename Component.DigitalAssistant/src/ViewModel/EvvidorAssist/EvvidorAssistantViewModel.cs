using Component.DigitalAssistant.Facade;

namespace Component.DigitalAssistant.ViewModel.EvvidorAssist;

/// <summary>
/// The view model of Evvidor's assistant page, the wizard chat.
/// </summary>
public class EvvidorAssistantViewModel : ChatViewModel
{
    /// <summary>
    /// Creates the view model on the assistant's facade.
    /// </summary>
    public EvvidorAssistantViewModel(Func<IDigitalAssistantFacade> facade) : base(facade)
    {
    }
}
