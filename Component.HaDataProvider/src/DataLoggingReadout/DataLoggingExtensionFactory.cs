/*
 * Creates a DataLoggingExtension bound to a given hearing system. Every new instance gets the same
 * request builder, request generator factory and setting viewer factory that this factory holds.
 */
using Component.HaDataProvider.Abstractions;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HaDataProvider.DataLoggingReadout
{
    public class DataLoggingExtensionFactory : IExtensionFactory<IDataLoggingExtension>
    {
        private readonly IDataLoggingRequest _dataLoggingRequest;
        private readonly IFapiRequestGeneratorFactory _fapiRequestGeneratorFactory;
        private readonly IFapiSettingViewerFactory _fapiSettingViewerFactory;

        public DataLoggingExtensionFactory(
            IDataLoggingRequest dataLoggingRequest,
            IFapiRequestGeneratorFactory fapiRequestGeneratorFactory,
            IFapiSettingViewerFactory fapiSettingViewerFactory)
        {
            _dataLoggingRequest = dataLoggingRequest;
            _fapiRequestGeneratorFactory = fapiRequestGeneratorFactory;
            _fapiSettingViewerFactory = fapiSettingViewerFactory;
        }

        /// <summary>
        /// Returns a new instance on every call; the arguments array is not used.
        /// </summary>
        public IDataLoggingExtension GetExtension(IHearingSystem hearingSystem, params object[] arguments)
        {
            return new DataLoggingExtension(
                hearingSystem,
                _dataLoggingRequest,
                _fapiRequestGeneratorFactory,
                _fapiSettingViewerFactory);
        }
    }
}
