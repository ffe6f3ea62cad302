/*
 * Merges the label and button style dictionaries into the caller's resource dictionary, so their
 * styles resolve through it.
 */
using Microsoft.Maui.Controls;

namespace Component.Telecare.AsyncRemoteFitting.MAUI.Resources
{
    public static class ResourceDictionaryLoader
    {
        public static void Init(ResourceDictionary resourceDictionary)
        {
            LoadGenericResourceDictionaries(resourceDictionary);
        }

        private static void LoadGenericResourceDictionaries(ResourceDictionary resourceDictionary)
        {
            // Each call adds new instances, so calling Init twice merges both dictionaries twice.
            resourceDictionary.MergedDictionaries.Add(new Styles.LabelStyles());
            resourceDictionary.MergedDictionaries.Add(new Styles.ButtonStyles());
        }
    }
}
