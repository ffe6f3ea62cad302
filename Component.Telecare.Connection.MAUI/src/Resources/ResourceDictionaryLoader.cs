/*
 * Merges the label, button and header template style dictionaries into a resource dictionary the
 * caller passes in, so their resources resolve wherever that dictionary applies.
 */
using Component.Telecare.Connection.MAUI.Resources.Styles;
using Microsoft.Maui.Controls;

namespace Component.Telecare.Connection.MAUI.Resources;

public static class ResourceDictionaryLoader
{
    public static void Init(ResourceDictionary resourceDictionary)
    {
        LoadGenericResourceDictionaries(resourceDictionary);
    }

    private static void LoadGenericResourceDictionaries(ResourceDictionary resourceDictionary)
    {
        // Appends new instances without clearing, so each Init call merges all three sets again.
        resourceDictionary.MergedDictionaries.Add(new LabelStyles());
        resourceDictionary.MergedDictionaries.Add(new ButtonStyles());
        resourceDictionary.MergedDictionaries.Add(new HeaderTemplateResourceDictionary());
    }
}
