using CommunityToolkit.Mvvm.ComponentModel;

namespace Component.Telecare.Lessons.ViewModels;

/// <summary>
/// The view model of the rating answers page.
/// </summary>
public class RatingAnswersViewModel : ObservableObject
{
}
