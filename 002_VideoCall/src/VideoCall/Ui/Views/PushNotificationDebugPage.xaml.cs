using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

#nullable disable

namespace VideoCall.Ui.Views;

[SuppressMessage("Major Code Smell", "S1006:Method overrides should not change parameter defaults", Justification = "Part of automatically generated code")]
public partial class PushNotificationDebugPage : ContentPage
{
    [ExcludeFromCodeCoverage]
    public PushNotificationDebugPage()
    {
        // Builds the controls declared in the XAML; its bindings resolve against whatever
        // BindingContext is assigned.
        InitializeComponent();
    }
}
