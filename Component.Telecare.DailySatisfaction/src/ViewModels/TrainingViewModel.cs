using CommunityToolkit.Mvvm.ComponentModel;

namespace Component.Telecare.DailySatisfaction.ViewModels;

/// <summary>
/// The view model of the training page.
/// </summary>
public class TrainingViewModel : ObservableObject
{
}
