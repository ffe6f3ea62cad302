using CommunityToolkit.Mvvm.ComponentModel;

namespace Component.DigitalAssistant.ViewModel;

/// <summary>
/// Base of the assistant's view models.
/// </summary>
public abstract class BaseViewModel : ObservableObject
{
}
