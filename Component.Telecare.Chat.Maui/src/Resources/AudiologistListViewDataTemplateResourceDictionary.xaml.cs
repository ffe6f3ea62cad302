/*
 * Code-behind that loads a XAML resource dictionary's entries when constructed.
 */
namespace Component.Telecare.Chat.Maui.Resources;

public partial class AudiologistListViewDataTemplateResourceDictionary : Microsoft.Maui.Controls.ResourceDictionary
{
    public AudiologistListViewDataTemplateResourceDictionary()
    {
        // Skipping this call leaves the dictionary empty.
        InitializeComponent();
    }
}
