/*
 * Requests the receiver type preset and later stores its step name in the digital assistant
 * context. The service contract's version picks between two communication and viewer types.
 * Exactly 2.1 uses the 2.1 types, and every other version, such as 2.0 or 3.0, uses the 2.2 types.
 * A missing contract is logged and leaves both the generator and the context unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiService.AutomaticReceiverDetection;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices;

class AutomaticReceiverDetection: IAutomaticReceiverDetection
{
    public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
    {
        var contractsArray = contracts as IFapiContract[] ?? contracts.ToArray();
        if (contractsArray.All(x => x.Id != (long)Service.Id))
        {
            Log.Message($"{Service.Name} not available.");
            return;
        }

        // Single throws if several contracts share the service id.
        var version = contractsArray.Single(x => x.Id == (long)Service.Id).Version;
        if (version.Major == 2 && version.Minor == 1)
        {
            fapiRequestGenerator
                .SelectService<FapiAccessLayer.ProductFapiService.AutomaticReceiverDetection.Communication_2_1>()
                .GetReceiverTypePreset();
        }
        else
        {
            fapiRequestGenerator
                .SelectService<FapiAccessLayer.ProductFapiService.AutomaticReceiverDetection.Communication_2_2>()
                .GetReceiverTypePreset();
        }
    }

    public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, DigitalAssistantContextInformationDto digitalAssistantContext)
    {
        var enumerable = contracts as IFapiContract[] ?? contracts.ToArray();
        if (enumerable.All(x => x.Id != (long)Service.Id))
        {
            Log.Message($"{Service.Name} not available.");
            return;
        }

        var version = enumerable.Single(x => x.Id == (long)Service.Id).Version;
        // Same test as the request method, so the viewer type matches the communication type used
        // to ask for the value.
        if (version.Major == 2 && version.Minor == 1)
        {
            var settingViewer = settingsViewer.SelectService<SettingViewer_2_1>();
            // The cast to Step throws if the value holds another type.
            digitalAssistantContext.ReceiverTypePreset = ((Step)settingViewer.ReceiverTypePreset.Value).Name;
        }
        else
        {
            var settingViewer = settingsViewer.SelectService<SettingViewer_2_2>();
            digitalAssistantContext.ReceiverTypePreset = ((Step)settingViewer.ReceiverTypePreset.Value).Name;
        }
    }
}
