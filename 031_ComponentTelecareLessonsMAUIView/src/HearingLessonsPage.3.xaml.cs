using Microsoft.Maui.Controls;
using Component.Telecare.Lessons.ViewModels;

namespace Component.Telecare.Lessons.MAUI.Views{
	[global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
	[global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views/HearingLessonsPage.xaml")]
	public partial class HearingLessonsPage : global::Microsoft.Maui.Controls.ContentPage {

		/// <summary>
		/// Builds the row shown for each group: an icon label, a caption label, and the group's
		/// kind stored on the row layout, all bound to the item's GroupViewModel.
		/// </summary>
		private static DataTemplate CreateGroupItemTemplate() {
			return new DataTemplate(() => {
				var icon = new Label();
				icon.SetBinding(Label.TextProperty, nameof(GroupViewModel.FontIcon));

				var text = new Label();
				text.SetBinding(Label.TextProperty, nameof(GroupViewModel.GroupItemText));

				var layout = new HorizontalStackLayout { Children = { icon, text } };
				// The group kind goes into ClassId, which is not displayed, so the row can be told
				// apart by kind without showing it.
				layout.SetBinding(Element.ClassIdProperty, nameof(GroupViewModel.GroupType));
				return layout;
			});
		}
	}
}
