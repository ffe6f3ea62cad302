using CommunityToolkit.Mvvm.ComponentModel;

namespace Component.Telecare.Lessons.ViewModels;

/// <summary>
/// The view model of the rating success page.
/// </summary>
public class RatingSuccessViewModel : ObservableObject
{
}
