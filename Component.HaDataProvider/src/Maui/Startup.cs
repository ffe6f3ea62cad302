using System.Reflection;
using Component.Contracts;
using Component.Contracts.Models;
using Microsoft.Extensions.DependencyInjection;

namespace Component.HaDataProvider.Maui;

/// <summary>
/// The HA data provider's resources in the MAUI app.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Adds the HA data provider's colours, as the colour repository holds them, to the resources under each key's component and name.
    /// </summary>
    public static void LoadResources(ResourceDictionary resources)
    {
        var colorRepository = HaDataProvider.Startup.ServiceProvider?.GetService<IColorRepository>();
        foreach (var property in typeof(ColorKeys).GetProperties(BindingFlags.Public | BindingFlags.Static))
        {
            var colorKey = (ColorKey)property.GetValue(null);
            var color = colorRepository?.Retrieve(colorKey).GetAwaiter().GetResult() ?? colorKey.DefaultColor;
            resources[$"{colorKey.ComponentName}.{colorKey.Name}"] = Microsoft.Maui.Graphics.Color.FromRgba(color.R, color.G, color.B, color.A);
        }
    }
}
