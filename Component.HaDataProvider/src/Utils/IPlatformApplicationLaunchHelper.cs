/*
 * Contract for asynchronously opening a given URI through the platform.
 */
using System;
using System.Threading.Tasks;

namespace Component.HaDataProvider.Utils;

public interface IPlatformApplicationLaunchHelper
{
	Task OpenAsync(Uri uri);
}
