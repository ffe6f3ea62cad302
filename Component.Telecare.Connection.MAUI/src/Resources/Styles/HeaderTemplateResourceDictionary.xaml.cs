namespace Component.Telecare.Connection.MAUI.Resources.Styles
{
    /// <summary>
    /// The header the code entry page is framed with.
    /// </summary>
    public partial class HeaderTemplateResourceDictionary : ResourceDictionary
    {
        public HeaderTemplateResourceDictionary()
        {
            InitializeComponent();
        }
    }
}
