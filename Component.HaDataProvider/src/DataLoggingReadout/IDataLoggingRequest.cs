using System.Collections.Generic;
using FapiProtocol.Core.Contracts;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace Component.HaDataProvider.DataLoggingReadout
{
	/// <summary>
	/// Defines the interface for data logging request operations.
	/// </summary>
	public interface IDataLoggingRequest
	{
		/// <summary>
		/// Gets the FAPI request based on the implementation.
		/// </summary>
		/// <param name="fapiContracts"></param>
		/// <param name="requestFactory"></param>
		/// <returns></returns>
		FapiRequest GetRequest(IEnumerable<IFapiContract> fapiContracts, IFapiRequestGeneratorFactory requestFactory);

		/// <summary>
		/// Gets the expected result based on the implementation.
		/// </summary>
		/// <param name="fapiContracts"></param>
		/// <param name="viewerFactory"></param>
		/// <param name="request"></param>
		/// <returns></returns>
		Dictionary<string, object> AddContextInformationResult(IEnumerable<IFapiContract> fapiContracts, IFapiSettingViewerFactory viewerFactory, FapiRequest request);
	}
}
