/*
 * Defines a MAUI content view whose layout is declared in compiled XAML markup.
 */
namespace DRALADEX.Core.DebugPages.Views;

[global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class FakeHearingAidControlView : global::Microsoft.Maui.Controls.ContentView
{
    /// <summary>
    /// InitializeComponent loads the XAML-declared content; without this call the view has none of
    /// its declared children.
    /// </summary>
    public FakeHearingAidControlView()
        => this.InitializeComponent();
}
