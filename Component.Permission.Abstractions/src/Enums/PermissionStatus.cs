/*
 * Lists the possible outcomes of a permission check or request.
 */
namespace Component.Permission.Abstractions.Enums;

public enum PermissionStatus
{
    Unknown = 0,
    Denied = 1,
    Disabled = 2,
    Granted = 3,
    Restricted = 4,
    Limited = 5,
    DeniedNeverAskAgain = 6
}
