using System.Collections.Generic;
using Component.Wellbeing.Abstractions.Interfaces;
using Component.Wellbeing.Abstractions.Models.Theming;
using Component.Wellbeing.ActiveHealth.Interfaces;
using MauiColor = Microsoft.Maui.Graphics.Color;

namespace Component.Wellbeing.ActiveHealth.MAUI;

/// <summary>
/// Puts the wellbeing theme into the app's resources: its colour and graphic scheme, and every
/// colour of the active colour mapping under the mapping's member name.
/// </summary>
public class ResourceInitializer : IResourceInitializer
{
    private readonly IThemeProvider _themeProvider;

    /// <summary>
    /// Creates the initializer for the app's theme provider.
    /// </summary>
    public ResourceInitializer(IThemeProvider themeProvider)
    {
        _themeProvider = themeProvider;
    }

    /// <inheritdoc />
    public void InitializeResources(WellbeingTheme wellbeingTheme, IDictionary<string, object> resourceDictionary)
    {
        resourceDictionary[nameof(ColorScheme)] = wellbeingTheme.ColorScheme;
        resourceDictionary[nameof(GraphicScheme)] = wellbeingTheme.GraphicScheme;

        var colorMapping = _themeProvider.ActiveColorMapping;
        foreach (var property in typeof(IColorMapping).GetProperties())
        {
            var color = (System.Drawing.Color)property.GetValue(colorMapping)!;
            resourceDictionary[property.Name] = MauiColor.FromRgba(color.R, color.G, color.B, color.A);
        }
    }
}
