/*
 * Registers NotificationsPermissionManager as a transient INotificationsPermissionManager, so each
 * resolve gets a new instance; its IPermissions and IMainThread dependencies must be registered
 * too.
 */
using Component.Permission.Abstractions.Bluetooth;
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics.CodeAnalysis;


namespace Component.Permission.Maui.Android.Notifications;

[ExcludeFromCodeCoverage]
public static class NotificationsPermissionInitializer
{
    public static void Init(this IServiceCollection collection)
    {
        collection.AddTransient<INotificationsPermissionManager, NotificationsPermissionManager>();
    }
}
