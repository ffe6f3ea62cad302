using Component.Telecare.Core.MAUI.Converters;

namespace Component.Telecare.Core.MAUI.Resources;

/// <summary>
/// Adds the resources every Telecare page shares.
/// </summary>
public static class ResourceDictionaryLoader
{
    /// <summary>
    /// Adds the Telecare shadow and the text converter under the keys the pages name.
    /// </summary>
    public static void Init(ResourceDictionary resourceDictionary)
    {
        resourceDictionary["Telecare.PrimaryShadow"] = new Shadow { Brush = Brush.Black, Offset = new Point(0, 2), Radius = 4, Opacity = 0.2f };
        resourceDictionary[nameof(InvertedStringNullOrWhiteSpaceToBoolConverter)] = new InvertedStringNullOrWhiteSpaceToBoolConverter();
    }
}
