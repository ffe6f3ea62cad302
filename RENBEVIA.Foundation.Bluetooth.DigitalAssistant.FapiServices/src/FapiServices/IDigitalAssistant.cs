using System.Collections.Generic;
using FapiAccessLayer.Abstractions;
using FapiProtocol.Core.Contracts;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads and writes the digital assistant state of a hearing instrument over FAPI.
    /// </summary>
    public interface IDigitalAssistant
    {
        /// <summary>
        /// Adds the read of the digital assistant's settings-changed flag to the request.
        /// </summary>
        void AddWasChangedReadRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator);

        /// <summary>
        /// Adds the write of the digital assistant's settings-changed flag to the request.
        /// </summary>
        void AddWasChangedWriteRequest(bool isDigitalAssistantSettingsChanged, IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator);

        /// <summary>
        /// The settings-changed flag the device answered; false when the device has no digital assistant service.
        /// </summary>
        bool GetWasChangedResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer);
    }
}
