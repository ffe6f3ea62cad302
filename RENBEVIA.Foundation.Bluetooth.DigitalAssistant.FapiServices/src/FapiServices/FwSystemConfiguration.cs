/*
 * Adds the brand identifier and the system operation time to the digital assistant context in two
 * steps: AddContextInformationRequest queues reads of both settings on a request generator, and
 * AddContextInformationResult copies their values from a setting viewer into the context DTO. Both
 * methods first look up the service's contract by id and then choose their branch with the same
 * version test. As a result, the setting viewer version that is read matches the communication
 * version that was queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using FapiProtocol.Core.Contracts;
using FapiAccessLayer.ProductFapiService.FwSystemConfiguration;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    internal class FwSystemConfiguration : IFwSystemConfiguration
    {
        public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            // Materializes the sequence once so that the All and Single scans below do not
            // enumerate it twice; an array passed in is reused as it is.
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();
            if (fapiContracts.All(x => x.Id != Service.Id))
            {
                Log.Message($"{Service.Name} not available.");
                return;
            }

            // Single throws if more than one contract carries the service id; the All check above
            // has already ruled out the case of none.
            var version = fapiContracts.Single(x => x.Id == Service.Id).Version;

            // Only version 4.0 exactly takes the first branch; every other version, for example
            // 4.2 or 3.9, is handled with the 4_1 types.
            if (version is { Major: 4, Minor: 0 })
                fapiRequestGenerator
                    .SelectService<Communication_4_0>()
                        .GetBrandIdentifier()
                        .GetSystemOperationTime();
            else
                fapiRequestGenerator
                    .SelectService<Communication_4_1>()
                        .GetBrandIdentifier()
                        .GetSystemOperationTime();
        }

        public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, DigitalAssistantContextInformationDto digitalAssistantContext)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();
            if (fapiContracts.All(x => x.Id != Service.Id))
            {
                Log.Message($"{Service.Name} not available.");
                return;
            }

            var version = fapiContracts.Single(x => x.Id == Service.Id).Version;

            if (version is { Major: 4, Minor: 0 })
            {
                digitalAssistantContext.BrandIdentifier = (EnumBrand)settingsViewer
                    .SelectService<SettingViewer_4_0>()
                        .BrandIdentifier.Value;
                digitalAssistantContext.SystemOperationTime = (uint)settingsViewer
                    .SelectService<SettingViewer_4_0>()
                        .SystemOperationTime.Value;
            }
            else
            {
                digitalAssistantContext.BrandIdentifier = (EnumBrand)settingsViewer
                    .SelectService<SettingViewer_4_1>()
                        .BrandIdentifier.Value;

                digitalAssistantContext.SystemOperationTime = (uint)settingsViewer
                    .SelectService<SettingViewer_4_1>()
                        .SystemOperationTime.Value;
            }
        }
    }
}
