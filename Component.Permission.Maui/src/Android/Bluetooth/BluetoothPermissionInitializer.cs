/*
 * Registers BluetoothPermissionManager as a transient IBluetoothPermissionManager, so each resolve
 * gets a new instance; IPermissions and IMainThread must also be registered for it to build.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics.CodeAnalysis;
using Component.Permission.Abstractions.Bluetooth;

namespace Component.Permission.Maui.Android.Bluetooth
{
    [ExcludeFromCodeCoverage]
    public static class BluetoothPermissionInitializer
    {
        public static void Init(this IServiceCollection collection)
        {
            collection.AddTransient<IBluetoothPermissionManager,BluetoothPermissionManager>();
        }
    }
}
