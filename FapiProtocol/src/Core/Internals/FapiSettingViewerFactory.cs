/*
 * Builds setting viewers for FAPI requests and reports any nonzero protocol error code to the
 * optional tracker and the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using FapiProtocol.Core.Contracts;
using FapiProtocol.Core.Models;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using RENBEVIA.Foundation.Logger;

namespace FapiProtocol.Core.Internals
{
    internal class FapiSettingViewerFactory : IFapiSettingViewerFactory
    {
        private readonly IUnknownStepCallback _unknownStepCallback;
        private readonly IFapiErrorCodeParser _fapiErrorCodeParser;
        private readonly IAppCenterTracker _appCenterTracker;

        public FapiSettingViewerFactory(IUnknownStepCallback unknownStepCallback, IFapiErrorCodeParser fapiErrorCodeParser, IAppCenterTracker appCenterTracker = null)
        {
            _unknownStepCallback = unknownStepCallback;
            _fapiErrorCodeParser = fapiErrorCodeParser;
            _appCenterTracker = appCenterTracker;
        }

        /// <summary>
        /// The viewer is built before the error code is read, and tracking cannot fail this call
        /// because TrackProtocolError catches its own exceptions.
        /// </summary>
        public IFapiSettingViewer Create(FapiRequest fapiRequest)
        {
            var fapiSettingViewer = FapiSettingViewer.Create(fapiRequest, _unknownStepCallback);

            TrackProtocolError(fapiRequest.GetErrorCode());

            return fapiSettingViewer;
        }

        private void TrackProtocolError(int fapiError)
        {
            try
            {
                // Zero counts as no error, so nothing is tracked or logged.
                if (fapiError == 0)
                {
                    return;
                }

                const string eventName = "[FAPI] Protocol: Error [v1]";
                var properties = new Dictionary<string, string>
                {
                    { "Error code", _fapiErrorCodeParser.ToErrorCodeDescription(fapiError) }
                };
                // With no tracker injected, the event is skipped, but the log line below is still
                // written.
                _appCenterTracker?.TrackEvents(eventName, properties);

                var printProperties = properties.Select(kvp => kvp.Key + ": " + kvp.Value.ToString());
                // For code 5 the log reads "[APP CENTER] [FAPI] Protocol: Error [v1]: Error code:
                // 5: " followed by the enum name, or UndefinedError if 5 is not defined.
                Log.Message($"[APP CENTER] {eventName}: {string.Join("; ", printProperties)}\n");
            }
            catch (Exception e)
            {
                // Any failure in parsing, tracking or logging is logged here and swallowed, so
                // Create still returns the viewer.
                Log.Exception(e, null, LogChannels.Default);
            }
        }
    }
}
