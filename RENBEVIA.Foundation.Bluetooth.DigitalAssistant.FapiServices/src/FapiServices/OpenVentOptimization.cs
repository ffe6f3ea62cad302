/*
 * Adds open vent optimization state to the digital assistant context in two steps.
 * AddContextInformationRequest queues reads of two program-scoped settings on the request
 * generator. AddContextInformationResult copies those same settings from the setting viewer into
 * the context DTO. Both methods go through the 1.0 service types. When no contract carries
 * Service.Id, they log a message and return.
 */
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiService.OpenVentOptimization;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices;

[Register(typeof(IOpenVentOptimization))]
internal class OpenVentOptimization : IOpenVentOptimization
{
    public void AddContextInformationRequest(
        IEnumerable<IFapiContract> contracts,
        IFapiRequestGenerator fapiRequestGenerator,
        int programId)
    {
        // Materializes the sequence once so that the All check and the Single lookup don't each
        // enumerate a lazy source; an array that is passed in is reused as is.
        var contractsArray = contracts as IFapiContract[] ?? contracts.ToArray();

        // This check must stay ahead of Single, which throws when no contract matches; Single
        // still throws if more than one contract carries the id.
        if (contractsArray.All(x => x.Id != (long)Service.Id))
        {
            Log.Message($"{Service.Name} not available.", string.Empty, LogChannels.Null);
            return;
        }


        var version = contractsArray.Single(x => x.Id == (long)Service.Id).Version;

        // Both getters take programId, so the values are read for that one program; the chain adds
        // two requests to the same generator.
        fapiRequestGenerator
            .SelectService<Communication_1_0>()
            .GetDeactivateGainChannelsForOpenVentOpt(programId)
            .GetNumberOfDeactivatedChannelsForOpenVentOpt(programId);
    }

    public void AddContextInformationResult(
        IEnumerable<IFapiContract> contracts,
        IFapiSettingViewer settingsViewer,
        DigitalAssistantContextInformationDto digitalAssistantContext,
        int programId)
    {
        var contractsArray = contracts as IFapiContract[] ?? contracts.ToArray();

        if (contractsArray.All(x => x.Id != (long)Service.Id))
        {
            Log.Message($"{Service.Name} not available.", string.Empty, LogChannels.Null);
            return;
        }

        var version = contractsArray.Single(x => x.Id == (long)Service.Id).Version;

        digitalAssistantContext.OpenVentOptimizationActive = settingsViewer
            .SelectService<SettingViewer_1_0>()
            .DeactivateGainChannelsForOpenVentOpt
            .GetValueInProgram(programId);

        // The channel count is the ID of the returned setting value, cast to uint.
        digitalAssistantContext.OpenVentOptimizationNumChannelsDeactivated = (uint)settingsViewer
            .SelectService<SettingViewer_1_0>()
            .NumberOfDeactivatedChannelsForOpenVentOpt
            .GetValueInProgram(programId).ID;
    }
}
