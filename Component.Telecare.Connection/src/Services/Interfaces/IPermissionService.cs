namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// Requests the permissions Telecare needs.
/// </summary>
public interface IPermissionService
{
    Task<IList<Permission.Abstractions.Models.Permission>> RequestPermissions();
}
