/*
 * Requests the audiogram-data-available flag together with the AC audiogram, and copies both into
 * the digital assistant context. Both methods look up the service contract and log and return when
 * it is absent. Otherwise they use the 1.0 types for every version, since each switch has only a
 * default branch.
 */
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiService.Audiogram;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices;

class Audiogram: IAudiogram
{
    public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
    {
        var contractsArray = contracts as IFapiContract[] ?? contracts.ToArray();
        // Without the contract, neither the request nor the context fields are touched.
        if (contractsArray.All(x => x.Id != (long)Service.Id))
        {
            Log.Message($"{Service.Name} not available.");
            return;
        }

        var version = contractsArray.Single(x => x.Id == (long)Service.Id).Version;
        switch (version.Major)
        {
            default:
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.Audiogram.Communication_1_0>()
                    .GetAudiogramDataAvailable()
                    .GetAudiogramAc();
                break;
        }
    }

    /// <summary>
    /// Reads through the 1.0 setting viewer whatever the version, matching the request method, so
    /// the two values asked for are the ones read.
    /// </summary>
    public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, DigitalAssistantContextInformationDto digitalAssistantContext)
    {
        var enumerable = contracts as IFapiContract[] ?? contracts.ToArray();
        if (enumerable.All(x => x.Id != (long)Service.Id))
        {
            Log.Message($"{Service.Name} not available.");
            return;
        }

        var version = enumerable.Single(x => x.Id == (long)Service.Id).Version;
        switch (version.Major)
        {
            default:
                {
                    var settingViewer = settingsViewer.SelectService<FapiAccessLayer.ProductFapiService.Audiogram.SettingViewer_1_0>();
                    digitalAssistantContext.AudiogramDataAvailable = ((BoolStep)settingViewer.AudiogramDataAvailable.Value).ToBool();
                    // Each element is cast to int before it is passed on; Select is lazy, so the
                    // casts run only when the sequence is enumerated.
                    digitalAssistantContext.AudiogramAc = new AudiogramAirCondition((settingViewer.AudiogramAc.GetElements()).Select(x => (int)x));
                    break;
                }
        }
    }
}
