using Component.Telecare.Lessons.ViewModels;
using Microsoft.Maui.Controls;

namespace Component.Telecare.Lessons.MAUI.Views;

public partial class HearingLessonsPage : ContentPage
{
	/// <summary>
	/// The view model comes from the constructor, so the page must be created through dependency
	/// injection.
	/// </summary>
	public HearingLessonsPage(HearingLessonsViewModel hearingLessonsViewModel)
    {
        InitializeComponent();
        // Assigned after InitializeComponent, so the XAML bindings resolve against this view
        // model.
        BindingContext = hearingLessonsViewModel;
    }
}
