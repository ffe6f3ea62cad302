/*
 * A MAUI page for a hearing lesson's details; its compiled XAML layout binds to the view model
 * passed to the constructor.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Component.Telecare.Lessons.MAUI.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HearingLessonDetailPage : ContentPage
{
	public HearingLessonDetailPage(Component.Telecare.Lessons.ViewModels.HearingLessonDetailsViewModel hearingLessonDetailsViewModel)
	{
		InitializeComponent();
		// Bindings declared in the XAML resolve against this view model and its properties.
		BindingContext = hearingLessonDetailsViewModel;
	}
}
