using System.Collections.Generic;
using Component.DigitalAssistant.Models;
using FapiAccessLayer.Abstractions;
using FapiProtocol.Core.Contracts;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Reads and writes the streaming signal routing of a hearing instrument over FAPI.
    /// </summary>
    public interface ISignalRouting
    {
        /// <summary>
        /// Adds the writes of the actor settings this service holds to the request; nothing when the device has no
        /// such service.
        /// </summary>
        void AddActorSettingsRequest(ActorSettings actorSettings, IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator);
    }
}
