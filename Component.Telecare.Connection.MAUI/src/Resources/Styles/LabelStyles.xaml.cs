namespace Component.Telecare.Connection.MAUI.Resources.Styles
{
    /// <summary>
    /// The label styles of the connection pages.
    /// </summary>
    public partial class LabelStyles : ResourceDictionary
    {
        public LabelStyles()
        {
            InitializeComponent();
        }
    }
}
