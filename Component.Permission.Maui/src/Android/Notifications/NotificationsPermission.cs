using Microsoft.Maui.ApplicationModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Component.Permission.Maui.Android.Notifications;

/// <summary>
/// A custom MAUI permission for the Android notification runtime permission, declared as needing a
/// runtime prompt.
/// </summary>
[ExcludeFromCodeCoverage]
public class NotificationsPermission : Microsoft.Maui.ApplicationModel.Permissions.BasePlatformPermission
{
    /// <summary>
    /// The list is rebuilt on every read; there is only one entry.
    /// </summary>
#if ANDROID
    public override (string androidPermission, bool isRuntime)[] RequiredPermissions =>
#else
    public (string androidPermission, bool isRuntime)[] RequiredPermissions =>
#endif
        new List<(string androidPermission, bool isRuntime)>
        {
            ("android.permission.POST_NOTIFICATIONS", true),
        }.ToArray();
}
