/*
 * Holds a permission result with type, status and do-not-ask-again flag, all fixed by the
 * constructor.
 */
using Component.Permission.Abstractions.Enums;

namespace Component.Permission.Abstractions.Models;

public class Permission
{
    public bool DoNotAskAgain { get; }

    public PermissionStatus Status { get; }

    public PermissionType Type { get; }

    /// <summary>
    /// The do-not-ask-again flag is false unless the caller passes it.
    /// </summary>
    public Permission(PermissionType type, PermissionStatus status, bool doNotAskAgain = false)
    {
        Type = type;
        Status = status;
        DoNotAskAgain = doNotAskAgain;
    }
}
