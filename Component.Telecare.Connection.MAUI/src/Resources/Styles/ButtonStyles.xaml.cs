/*
 * Resource dictionary whose entries come from its compiled XAML, loaded when constructed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Component.Telecare.Connection.MAUI.Resources.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ButtonStyles : ResourceDictionary
    {
        public ButtonStyles()
        {
            // Loads the XAML-defined entries; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
