/*
 * Backs a XAML resource dictionary whose markup is compiled at build time and loaded on
 * construction.
 */
namespace Component.Telecare.AsyncRemoteFitting.MAUI.Resources.Styles
{
    [global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    public partial class LabelStyles : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        public LabelStyles()
        {
            // Loads the paired XAML entries into this dictionary; without this call it stays
            // empty.
            InitializeComponent();
        }
    }
}
