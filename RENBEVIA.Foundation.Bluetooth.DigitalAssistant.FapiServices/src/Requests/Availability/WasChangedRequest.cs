/*
 * Builds requests that read or write the digital assistant's was-changed state, and turns an
 * answer into a bool. Each method hands the contracts, as one array, and a fresh generator or
 * viewer to the injected digital assistant service, which adds or reads the actual settings. The
 * read request uses a read-only generator and the write request a permanent one. GetResponse
 * builds its viewer from the request passed in, so that must be the request whose answer is to be
 * read.
 */
using System.Collections.Generic;
using System.Linq;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.BasicDataServices;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Requests.Availability;

class WasChangedRequest : IWasChangedRequest
{
    private readonly IDigitalAssistant _digitalAssistant;
    public WasChangedRequest(IDigitalAssistant digitalAssistant)
	{
        _digitalAssistant = digitalAssistant;
	}

    public DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts.FapiRequest GetReadRequest(IEnumerable<IFapiContract> fapiContracts, IFapiRequestGeneratorFactory fapiRequestGeneratorFactory)
    {
        var fapiRequestGenerator = fapiRequestGeneratorFactory.Create().AsReadOnlySetting();

        var fapiContractsArray = fapiContracts as IFapiContract[] ?? fapiContracts.ToArray();
        _digitalAssistant.AddWasChangedReadRequest(fapiContractsArray, fapiRequestGenerator);

        return fapiRequestGenerator.SerializeFapiCommunicationRequest();
    }

    public DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts.FapiRequest GetWriteRequest(bool isDigitalAssistantSettingsChanged, IEnumerable<IFapiContract> fapiContracts,
        IFapiRequestGeneratorFactory fapiRequestGeneratorFactory)
    {
        var fapiRequestGenerator = fapiRequestGeneratorFactory.Create().AsPermanentSetting();

        var fapiContractsArray = fapiContracts as IFapiContract[] ?? fapiContracts.ToArray();
        // The flag is passed through unchanged; the digital assistant service decides how it is
        // written.
        _digitalAssistant.AddWasChangedWriteRequest(isDigitalAssistantSettingsChanged, fapiContractsArray, fapiRequestGenerator);

        return fapiRequestGenerator.SerializeFapiCommunicationRequest();
    }

    public bool GetResponse(IEnumerable<IFapiContract> fapiContracts, IFapiSettingViewerFactory fapiSettingsViewerFactory, DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts.FapiRequest request)
    {
        // The viewer is tied to this request, so the values read come from its answer.
        var settingViewer = fapiSettingsViewerFactory.Create(request);

        var fapiContractsArray = fapiContracts as IFapiContract[] ?? fapiContracts.ToArray();
        return _digitalAssistant.GetWasChangedResult(fapiContractsArray, settingViewer);
    }
}
