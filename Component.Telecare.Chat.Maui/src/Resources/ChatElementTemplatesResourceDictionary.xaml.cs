namespace Component.Telecare.Chat.Maui.Resources;

/// <summary>
/// The control templates of the chat elements, picked by each element's EasyName.
/// </summary>
public partial class ChatElementTemplatesResourceDictionary : ResourceDictionary
{
    public ChatElementTemplatesResourceDictionary()
    {
        InitializeComponent();
    }
}
