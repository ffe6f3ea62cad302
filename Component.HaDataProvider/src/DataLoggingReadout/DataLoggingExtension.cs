/*
 * Reads data logging from one side of a hearing system. ReadDataLoggingInformation fetches that
 * side's protocol contracts and has the injected request object build a request from them. It
 * writes the request to the device, then turns the same contracts and request into a dictionary of
 * results. The hearing system is fixed for each instance; the request builder and the two
 * factories are passed in by DataLoggingExtensionFactory.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Component.HaDataProvider.Abstractions;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using RENBEVIA.Foundation.TaskExtension;

namespace Component.HaDataProvider.DataLoggingReadout
{
    public class DataLoggingExtension : IDataLoggingExtension
    {
        private readonly IHearingSystem _hearingSystem;
        private readonly IDataLoggingRequest _dataLoggingRequest;
        private readonly IFapiRequestGeneratorFactory _fapiRequestGeneratorFactory;
        private readonly IFapiSettingViewerFactory _fapiSettingViewerFactory;

        public DataLoggingExtension(
            IHearingSystem hearingSystem,
            IDataLoggingRequest dataLoggingRequest,
            IFapiRequestGeneratorFactory fapiRequestGeneratorFactory,
            IFapiSettingViewerFactory fapiSettingViewerFactory)
        {
            _hearingSystem = hearingSystem;
            _dataLoggingRequest = dataLoggingRequest;
            _fapiRequestGeneratorFactory = fapiRequestGeneratorFactory;
            _fapiSettingViewerFactory = fapiSettingViewerFactory;
        }

        public async Task<Dictionary<string, object>> ReadDataLoggingInformation(Side side, CancellationToken token)
        {
            var fapiContracts = await _hearingSystem.Fapi().GetContractsAsync(side, token);

            var request = _dataLoggingRequest.GetRequest(fapiContracts, _fapiRequestGeneratorFactory);

            // A false result from the write is treated as a timeout and thrown as
            // OperationExceededTimeoutException, so no result dictionary is built from a request
            // that was not written.
            if (!await _hearingSystem.Fapi().WriteDataAsync(side, request, token))
            {
                throw new OperationExceededTimeoutException("Failed to write data logging request");
            }

            // Runs only after the write has completed, and uses the same request object that was
            // written.
            var hadataLoggingResult = _dataLoggingRequest.AddContextInformationResult(fapiContracts, _fapiSettingViewerFactory, request);

            return hadataLoggingResult;
        }
    }
}
