namespace DRALADEX.Core.Services.Permission;

/// <summary>
/// LocationPermissionService of the app.
/// </summary>
public interface ILocationPermissionService
{
}
