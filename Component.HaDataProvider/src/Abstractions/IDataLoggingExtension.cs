using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HaDataProvider.Abstractions
{
	/// <summary>
	/// DataLogging specific functionality.
	/// </summary>
	public interface IDataLoggingExtension : IExtension
	{
		/// <summary>
		/// Readout information from selected side hearing aid
		/// </summary>
		/// <param name="side"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		Task<Dictionary<string, object>> ReadDataLoggingInformation(Side side, CancellationToken token);
	}
}
