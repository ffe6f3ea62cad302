/*
 * Exposes the hearing system's data logging extension through an extension method that throws when
 * the extension cannot be obtained.
 */
using Newtonsoft.Json;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Exceptions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HaDataProvider.Abstractions
{
	/// <summary>
	/// Extensions for <see cref="HearingSystem"/>
	/// </summary>
	public static class HearingSystemExtension
	{
		/// <summary>
		/// Core data logging functionality
		/// </summary>
		/// <param name="hearingSystem"></param>
		/// <returns></returns>
		public static IDataLoggingExtension DataLogging(this IHearingSystem hearingSystem) => GetManager<IDataLoggingExtension>(hearingSystem);

		private static T GetManager<T>(IHearingSystem hearingSystem) where T : class, IExtension
		{
			// A null hearing system gives null here instead of a NullReferenceException, so it
			// reaches the same exception as a system lacking the extension.
			var extension = hearingSystem?.GetExtension<T>();
			if (extension == null)
			{
				throw new InvalidHearingSystemException();
			}
			return extension;
		}
	}
}
