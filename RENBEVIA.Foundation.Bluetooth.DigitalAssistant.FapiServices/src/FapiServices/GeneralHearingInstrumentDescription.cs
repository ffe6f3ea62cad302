/*
 * Reads whether the hearing instrument is a super power model, and its shell type, into the
 * digital assistant context. The request method queues both getters on the 3_1 communication
 * service, and the result method reads them back from the 3_1 setting viewer. Both methods use
 * these 3_1 types for any contract version once the service is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using FapiAccessLayer.ProductFapiService.GeneralHearingInstrumentDescription;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    internal class GeneralHearingInstrumentDescription : IGeneralHearingInstrumentDescription
    {
        public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();
            // If no contract has the service id, the request is not extended and only a log
            // message is written; the result method below does the same and leaves the context
            // unchanged.
            if (fapiContracts.All(x => x.Id != Service.Id))
            {
                Log.Message($"{Service.Name} not available.");
                return;
            }
            
            var versionMajor = fapiContracts.Single(x => x.Id == Service.Id).Version.Major;
            fapiRequestGenerator
                .SelectService<Communication_3_1>()
                    .GetIsSuperPowerHi()
                    .GetShellType();
        }

        public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, DigitalAssistantContextInformationDto digitalAssistantContext)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();
            if (fapiContracts.All(x => x.Id != Service.Id))
            {
                Log.Message($"{Service.Name} not available.");
                return;
            }

            var versionMajor = fapiContracts.Single(x => x.Id == Service.Id).Version.Major;
            // ToBool turns the raw setting into the DTO's flag, while the shell type is stored by
            // its Name rather than as the setting value itself.
            digitalAssistantContext.IsSuperPowerHi = settingsViewer.SelectService<SettingViewer_3_1>().IsSuperPowerHi.Value.ToBool();
            digitalAssistantContext.HiShellType = settingsViewer.SelectService<SettingViewer_3_1>().ShellType.Value.Name;
        }
    }
}
