/*
 * Turns a component's color-mapping object into resource entries by reflecting over its properties
 * and converting each System.Drawing color to a MAUI color. A null mapping yields an empty
 * dictionary.
 */
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.ColorPalette;
using System.Reflection;

namespace Component.Branding.Maui.Service;

public class ColorMapper : IColorMapper
{
    public IDictionary<string,object> MapColorPaletteToComponentColorMapping(IColorPalette colorPalette, IComponentColorMapping colorMapping, string componentName)
    {
        ResourceDictionary resourceDictionary = new ResourceDictionary();
        if (colorMapping is null)
            return resourceDictionary;

        // Every runtime property of the concrete type must hold a System.Drawing.Color, or the
        // cast throws. With componentName "Button", a property named Background becomes the key
        // "Button.Background".
        foreach (var property in colorMapping.GetType().GetRuntimeProperties())
        {
            var key = componentName + "." + property.Name;

            var color = ConvertToMauiColor((System.Drawing.Color)property.GetValue(colorMapping));

            resourceDictionary[key] = color;
        }

        return resourceDictionary;
    }

    private static Color ConvertToMauiColor(System.Drawing.Color value)
    {
        return new Color(value.R, value.G, value.B, value.A);
    }
}
