namespace DRALADEX.Maui.Glue;

/// <summary>
/// ConfigurationManagerGlue of the app.
/// </summary>
public class ConfigurationManagerGlue : IConfigurationManagerGlue
{
}
