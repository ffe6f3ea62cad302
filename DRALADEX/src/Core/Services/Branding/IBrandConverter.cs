namespace DRALADEX.Core.Services.Branding;

/// <summary>
/// BrandConverter of the app.
/// </summary>
public interface IBrandConverter
{
}
