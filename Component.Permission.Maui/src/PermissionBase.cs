/*
 * Registers the shared singletons: the general permission manager, the IPermissions wrapper and
 * the main-thread dispatcher. The Android Bluetooth and notifications managers depend on the
 * latter two.
 */
using Component.Permission.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Permission.Maui
{
    public static class PermissionBase
    {
        public static void Init(this IServiceCollection collection)
        {
            collection.AddSingleton<Abstractions.IPermissionManager, PermissionManager>();
            collection.AddSingleton<Abstractions.IPermissions, PermissionsImplementation>();
            collection.AddSingleton<IMainThread, MainThreadImplementations>();
        }
    }
}
