/*
 * Merges the component's style resources into a host application's resource dictionary.
 */
using System.Diagnostics.CodeAnalysis;

using Component.RemoteControl.MAUI.Resources.Styles;

namespace Component.RemoteControl.MAUI.Helpers;

[ExcludeFromCodeCoverage]
public static class ResourceDictionaryLoader
{
    public static void Init(ResourceDictionary resourceDictionary)
    {
        // A null dictionary is ignored. Each call adds another new instance, so calling Init twice
        // merges the resources twice.
        resourceDictionary?.MergedDictionaries.Add(new RemoteControlResourceDictionary());
    }
}
