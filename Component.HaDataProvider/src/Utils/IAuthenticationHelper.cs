/*
 * Contract for asynchronously obtaining a basic authentication token as a string.
 */
using System.Threading.Tasks;

namespace Component.HaDataProvider.Utils;

public interface IAuthenticationHelper
{
	public Task<string> GetBasicAuthToken();
}
