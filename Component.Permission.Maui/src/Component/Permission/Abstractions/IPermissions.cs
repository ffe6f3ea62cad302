/*
 * Puts MAUI's static permission check and request behind an interface that the managers receive by
 * injection. TPermission must be a BasePlatformPermission with a parameterless constructor.
 */
using System.Threading.Tasks;

namespace Component.Permission.Abstractions
{
    public interface IPermissions
    {
        public Task<Microsoft.Maui.ApplicationModel.PermissionStatus> CheckStatusAsync<TPermission>()
            where TPermission : Microsoft.Maui.ApplicationModel.Permissions.BasePlatformPermission, new();

        public Task<Microsoft.Maui.ApplicationModel.PermissionStatus> RequestAsync<TPermission>()
            where TPermission : Microsoft.Maui.ApplicationModel.Permissions.BasePlatformPermission, new();
    }
}
