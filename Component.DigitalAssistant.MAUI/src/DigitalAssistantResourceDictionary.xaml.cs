/*
 * Backs a XAML resource dictionary; constructing it loads the resources declared in its markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Component.DigitalAssistant.MAUI.Resources;

public partial class DigitalAssistantResourceDictionary : ResourceDictionary
{
    public DigitalAssistantResourceDictionary() => InitializeComponent();
}
