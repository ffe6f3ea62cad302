namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// The checks before a connection: internet and permissions.
/// </summary>
public interface IPreparationService
{
    Task<bool> IsInternetConnectionAvailable();

    Task RequestMobileAppUserPermissions();
}
