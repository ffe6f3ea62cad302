using System;
using Component.Wellbeing.ActiveHealth.Interfaces;

namespace Component.Wellbeing.ActiveHealth.Services
{
    /// <summary>
    /// Gives the wellbeing screens the colour mapping of the brand's palette.
    /// </summary>
    public class ThemeProvider : IThemeProvider
    {
        private readonly Lazy<IColorMapping> _activeColorMapping;

        /// <summary>
        /// Creates the provider; the palette is read from the branding service on first use.
        /// </summary>
        public ThemeProvider(IBrandingService brandingService)
        {
            _activeColorMapping = new Lazy<IColorMapping>(() =>
                new DefaultColorMapping(brandingService.GetColorPalette().GetAwaiter().GetResult()));
        }

        /// <inheritdoc />
        public IColorMapping ActiveColorMapping => _activeColorMapping.Value;
    }
}
