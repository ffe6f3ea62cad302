using Component.Permission.Abstractions.Enums;

namespace DRALADEX.Core.Services.BluetoothLE;

/// <summary>
/// What the platform needs before it can discover hearing aids.
/// </summary>
public interface IBluetoothDiscoveryService
{
    /// <summary>
    /// Whether the user is asked to restart the hearing aids.
    /// </summary>
    bool ShouldShowRebootHearingSystemNotification { get; set; }

    /// <summary>
    /// Whether the user refused the location permission for good.
    /// </summary>
    bool UserRequestedNotToAskForLocationPermissionsAgain { get; }

    /// <summary>
    /// Whether the location permission is granted.
    /// </summary>
    Task<bool> IsLocationPermissionGranted(CancellationToken cancellationToken);

    /// <summary>
    /// Asks for the location permission.
    /// </summary>
    Task<PermissionStatus> RequestLocationPermission(CancellationToken cancellationToken);

    /// <summary>
    /// Tells the user the location permission is missing.
    /// </summary>
    Task DisplayLocationPermissionNotGrantedAlert();

    /// <summary>
    /// Asks the user to allow location in the settings.
    /// </summary>
    Task DisplayUserToEnableLocationPermissionInSettingsAlert();

    /// <summary>
    /// Whether the location service is on.
    /// </summary>
    Task<bool> IsLocationServiceEnabled(CancellationToken cancellationToken);

    /// <summary>
    /// Asks the user to switch the location service on.
    /// </summary>
    Task<bool> RequestToEnableLocationServices(CancellationToken cancellationToken);

    /// <summary>
    /// Tells the user the location service is needed.
    /// </summary>
    Task DisplayLocationServicesRequiredAlert();

    /// <summary>
    /// Tells the user the location service is off.
    /// </summary>
    Task DisplayLocationServicesNotEnabledAlert();

    /// <summary>
    /// Whether the platform's play services are there.
    /// </summary>
    bool IsGooglePlayServicesAvailable();

    /// <summary>
    /// Asks the user to restart the hearing aids.
    /// </summary>
    Task<bool> RequestUserToRebootHearingSystem();
}
