namespace DRALADEX.Core.Resources;

/// <summary>
/// The app's shared styles and colours that its pages look up: the navigation bar, the page
/// background and the two button styles.
/// </summary>
public class AppResourceDictionary : ResourceDictionary
{
    public AppResourceDictionary()
    {
        Add("NavigationBarColor", Colors.White);
        Add("NavigationBarTextColor", Colors.Black);
        Add("PrimaryAppBackgroundColor", Colors.White);
        Add("PrimaryButtonStyle", new Style(typeof(Button))
        {
            Setters =
            {
                new Setter { Property = VisualElement.BackgroundColorProperty, Value = new Microsoft.Maui.Controls.Internals.DynamicResource("PrimaryAppColor") },
                new Setter { Property = Button.TextColorProperty, Value = new Microsoft.Maui.Controls.Internals.DynamicResource("PrimaryTextColor") }
            }
        });
        Add("SecondaryButtonStyle", new Style(typeof(Button))
        {
            Setters =
            {
                new Setter { Property = VisualElement.BackgroundColorProperty, Value = new Microsoft.Maui.Controls.Internals.DynamicResource("SecondaryAppColor") },
                new Setter { Property = Button.TextColorProperty, Value = new Microsoft.Maui.Controls.Internals.DynamicResource("PrimaryContentColor") }
            }
        });
    }
}
