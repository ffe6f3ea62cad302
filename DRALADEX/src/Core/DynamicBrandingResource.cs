namespace DRALADEX.Core;

/// <summary>
/// DynamicBrandingResource of the app.
/// </summary>
public class DynamicBrandingResource
{
}
