/*
 * Contract for asynchronously launching an application via LaunchFenroRenOfficialAsync.
 */
using System.Threading.Tasks;

namespace Component.HaDataProvider.Utils;

public interface IApplicationLaunchHelper
{
	Task LaunchFenroRenOfficialAsync();
}
