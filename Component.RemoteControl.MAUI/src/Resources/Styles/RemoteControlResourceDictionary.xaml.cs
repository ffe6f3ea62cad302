namespace Component.RemoteControl.MAUI.Resources.Styles;

/// <summary>
/// The font sizes and label styles the remote control's views name.
/// </summary>
public partial class RemoteControlResourceDictionary : ResourceDictionary
{
    public RemoteControlResourceDictionary()
    {
        InitializeComponent();
    }
}
