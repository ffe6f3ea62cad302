namespace Component.Telecare.AsyncRemoteFitting.MAUI.Resources.Styles
{
    [global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    public partial class ButtonStyles : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        public ButtonStyles()
        {
            InitializeComponent();
        }
    }
}
