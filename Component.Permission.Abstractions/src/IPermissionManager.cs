/*
 * Defines a general permission contract: read a status for a type, or request one and receive a
 * model with its type, status and do-not-ask-again flag.
 */
using System.Threading;
using System.Threading.Tasks;
using Component.Permission.Abstractions.Enums;
using Component.Permission.Abstractions.Models;

namespace Component.Permission.Abstractions;

public interface IPermissionManager
{
    Task<PermissionStatus> GetPermissionStatusAsync(PermissionType permissionType, CancellationToken cancellationToken);
    Task<Models.Permission> RequestPermissionAsync(PermissionType permissionType, CancellationToken cancellationToken);
}
