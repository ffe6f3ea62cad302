/*
 * Adds the microphone mode of one hearing program to the digital assistant context.
 * AddContextInformationRequest queues a GetMicMode read for the given program id on the
 * communication service that matches the contract's version. AddContextInformationResult then
 * reads that program's value from the matching setting viewer and stores its Name in the DTO. Both
 * methods test the versions in the same order, so each communication type is paired with the
 * setting viewer of the same version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    internal class MicMode : IMicMode
    {
        public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator, Int32 programId)
        {
            // Turned into an array once, because the contracts are scanned twice: first by All and
            // then by Single.
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();
            // The service is named with its full namespace because, inside class MicMode, the bare
            // name MicMode would refer to this class.
            if (fapiContracts.All(x => x.Id != FapiAccessLayer.ProductFapiService.MicMode.Service.Id))
            {
                Log.Message($"{FapiAccessLayer.ProductFapiService.MicMode.Service.Name} not available.");
                return;
            }

            var version = fapiContracts.Single(x => x.Id == FapiAccessLayer.ProductFapiService.MicMode.Service.Id).Version;

            // Versions 3.0, 6.0, 6.1, 6.2 and 7.1 map to their own types; anything else, such as
            // 7.0, 7.2 or 8.0, falls through to the 7_2 service. For example, a contract with
            // version 6.1 queues Communication_6_1.GetMicMode(programId).
            if (version is { Major: 3, Minor: 0 })
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.MicMode.Communication_3_0>()
                    .GetMicMode(programId);
            else if (version is { Major: 6, Minor: 0 })
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.MicMode.Communication_6_0>()
                    .GetMicMode(programId);
            else if (version is { Major: 6, Minor: 1 })
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.MicMode.Communication_6_1>()
                    .GetMicMode(programId);
            else if (version is { Major: 6, Minor: 2 })
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.MicMode.Communication_6_2>()
                    .GetMicMode(programId);
            else if (version is { Major: 7, Minor: 1 })
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.MicMode.Communication_7_1>()
                    .GetMicMode(programId);
            else
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.MicMode.Communication_7_2>()
                    .GetMicMode(programId);
        }

        public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, DigitalAssistantContextInformationDto digitalAssistantContext,
            Int32 programId)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();
            if (fapiContracts.All(x => x.Id != FapiAccessLayer.ProductFapiService.MicMode.Service.Id))
            {
                Log.Message($"{FapiAccessLayer.ProductFapiService.MicMode.Service.Name} not available.");
                return;
            }

            var version = fapiContracts.Single(x => x.Id == FapiAccessLayer.ProductFapiService.MicMode.Service.Id).Version;

            // GetValueInProgram picks the value stored for programId, so the DTO receives the mode
            // of that one program. Keep this chain in the same order, with the same version pairs,
            // as the request method so that the viewer read matches the service the value was
            // requested from.
            if (version is { Major: 3, Minor: 0 })
                digitalAssistantContext.MicMode = settingsViewer.SelectService<FapiAccessLayer.ProductFapiService.MicMode.SettingViewer_3_0>()
                    .MicMode.GetValueInProgram(programId).Name;
            else if (version is { Major: 6, Minor: 0 })
                digitalAssistantContext.MicMode = settingsViewer.SelectService<FapiAccessLayer.ProductFapiService.MicMode.SettingViewer_6_0>()
                    .MicMode.GetValueInProgram(programId).Name;
            else if (version is { Major: 6, Minor: 1 })
                digitalAssistantContext.MicMode = settingsViewer.SelectService<FapiAccessLayer.ProductFapiService.MicMode.SettingViewer_6_1>()
                    .MicMode.GetValueInProgram(programId).Name;
            else if (version is { Major: 6, Minor: 2 })
                digitalAssistantContext.MicMode = settingsViewer.SelectService<FapiAccessLayer.ProductFapiService.MicMode.SettingViewer_6_2>()
                    .MicMode.GetValueInProgram(programId).Name;
            else if (version is { Major: 7, Minor: 1 })
                digitalAssistantContext.MicMode = settingsViewer.SelectService<FapiAccessLayer.ProductFapiService.MicMode.SettingViewer_7_1>()
                    .MicMode.GetValueInProgram(programId).Name;
            else
                digitalAssistantContext.MicMode = settingsViewer.SelectService<FapiAccessLayer.ProductFapiService.MicMode.SettingViewer_7_2>()
                    .MicMode.GetValueInProgram(programId).Name;

        }
    }
}
