using System.Collections.Generic;
using Component.Branding.Abstractions.ColorPalette;

namespace Component.Branding.Abstractions
{
    /// <summary>
    /// Turns a component's colour mapping into resources keyed "component.slot".
    /// </summary>
    public interface IColorMapper
    {
        /// <summary>
        /// One resource per colour slot of the mapping.
        /// </summary>
        IDictionary<string, object> MapColorPaletteToComponentColorMapping(IColorPalette colorPalette, IComponentColorMapping colorMapping, string componentName);
    }
}
