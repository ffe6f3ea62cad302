/*
 * Page whose XAML-defined controls bind to the PushNotificationDebugViewModel passed into its
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using VideoCall.Ui.ViewModels;

#nullable disable

namespace VideoCall.Ui.Views;

[SuppressMessage("Major Code Smell", "S1006:Method overrides should not change parameter defaults", Justification = "Part of automatically generated code")]
public partial class PushNotificationDebugPage : ContentPage
{
    [ExcludeFromCodeCoverage]
    public PushNotificationDebugPage(PushNotificationDebugViewModel viewModel)
    {
        InitializeComponent();
        // Bindings declared in the page's XAML, and inherited by its child elements, resolve
        // against this view model.
        BindingContext = viewModel;
    }
}
