namespace DRALADEX.Core.Services.FeatureManager;

/// <summary>
/// FeatureManager of the app.
/// </summary>
public interface IFeatureManager
{
}
