/*
 * Contract with one awaitable member whose task yields a bool about Bluetooth permission.
 */
using System.Threading.Tasks;

namespace Component.Contracts
{
   public interface IAppPermissions
    {
        Task<bool> EnsureBluetoothPermissionAsync();
    }
}
