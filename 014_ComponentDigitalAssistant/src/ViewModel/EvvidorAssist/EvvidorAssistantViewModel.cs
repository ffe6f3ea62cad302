namespace Component.DigitalAssistant.ViewModel.EvvidorAssist;

/// <summary>
/// The view model of Evvidor's assistant page, the wizard chat.
/// </summary>
public class EvvidorAssistantViewModel : ChatViewModel
{
}
