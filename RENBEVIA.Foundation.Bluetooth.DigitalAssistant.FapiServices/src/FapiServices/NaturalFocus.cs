/*
 * Connects the natural focus settings to the digital assistant. AddContextInformationRequest
 * queues reads of availability, per-program activation and the strength preset.
 * AddContextInformationResult copies these into the DTO, and from version 2.1 on it also folds
 * multi-source compression into the natural focus flags. AddActorSettingsRequest works in the
 * other direction and queues a write of the strength preset named in the actor settings. Every
 * method picks its types from the contract's version, using the 2_2 types for any version other
 * than 2.0 and 2.1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiConfiguration.NaturalFocus;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Logger;
using NaturalFocusService = FapiAccessLayer.ProductFapiService.NaturalFocus;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    internal class NaturalFocus : INaturalFocus
    {
        public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator, Int32 programId)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();
            // Without the natural focus contract the request adds nothing and only logs; the
            // result method and the actor method below apply the same check.
            if (fapiContracts.All(x => x.Id != NaturalFocusService.Service.Id))
            {
                Log.Message($"{NaturalFocusService.Service.Name} not available.");
                return;
            }

            var version = fapiContracts.Single(x => x.Id == NaturalFocusService.Service.Id).Version;

            // Version 2.0 has no multi-source compression, so only the three natural focus values
            // are queued. Activation is read for programId, while availability and the strength
            // preset take no program id. Any version other than 2.0 and 2.1, such as 1.x or 3.0,
            // uses the 2_2 service.
            if (version is { Major: 2, Minor: 0 })
                fapiRequestGenerator
                    .SelectService<NaturalFocusService.Communication_2_0>()
                    .GetNaturalFocusAvailable()
                    .GetNaturalFocusActive(programId)
                    .GetNaturalFocusStrengthPreset();
            else if (version is { Major: 2, Minor: 1 })
                fapiRequestGenerator
                    .SelectService<NaturalFocusService.Communication_2_1>()
                    .GetNaturalFocusAvailable()
                    .GetMultiSourceCompressionAvailable()
                    .GetNaturalFocusActive(programId)
                    .GetMultiSourceCompressionActive(programId)
                    .GetNaturalFocusStrengthPreset();
            else
                fapiRequestGenerator
                    .SelectService<NaturalFocusService.Communication_2_2>()
                    .GetNaturalFocusAvailable()
                    .GetMultiSourceCompressionAvailable()
                    .GetNaturalFocusActive(programId)
                    .GetMultiSourceCompressionActive(programId)
                    .GetNaturalFocusStrengthPreset();
        }

        public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, DigitalAssistantContextInformationDto digitalAssistantContext, Int32 programId)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();
            if (fapiContracts.All(x => x.Id != NaturalFocusService.Service.Id))
            {
                Log.Message($"{NaturalFocusService.Service.Name} not available.");
                return;
            }

            var version = fapiContracts.Single(x => x.Id == NaturalFocusService.Service.Id).Version;

            if (version is { Major: 2, Minor: 0 })
            {
                digitalAssistantContext.IsNaturalFocusAvailable = settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_0>()
                    .NaturalFocusAvailable
                    .Value
                    .ToBool();

                digitalAssistantContext.IsNaturalFocusActivated = settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_0>()
                    .NaturalFocusActive
                    .GetValueInProgram(programId)
                    .ToBool();

                // The preset is a device-wide value read through Value, unlike activation, which
                // is read per program.
                digitalAssistantContext.NaturalFocusStrengthPreset = settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_0>()
                    .NaturalFocusStrengthPreset
                    .Value
                    .Name;
            }
            else if (version is { Major: 2, Minor: 1 })
            {
                // From 2.1 on, the flag is true if either natural focus or multi-source
                // compression is available; for example, false and true gives true. The ||
                // short-circuits, so the second setting is read only when the first one is false.
                digitalAssistantContext.IsNaturalFocusAvailable = settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_1>()
                    .NaturalFocusAvailable
                    .Value
                    .ToBool()
                    || settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_1>()
                    .MultiSourceCompressionAvailable
                    .Value
                    .ToBool();
                
                // The same either-or rule applies to the program given by programId: if natural
                // focus is off but multi-source compression is on in that program, natural focus
                // is still reported as activated.
                digitalAssistantContext.IsNaturalFocusActivated = settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_1>()
                    .NaturalFocusActive
                    .GetValueInProgram(programId)
                    .ToBool()
                    || settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_1>()
                    .MultiSourceCompressionActive
                    .GetValueInProgram(programId)
                    .ToBool();

                digitalAssistantContext.NaturalFocusStrengthPreset = settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_1>()
                    .NaturalFocusStrengthPreset
                    .Value
                    .Name;
            }
            else
            {
                // This branch covers every version other than 2.0 and 2.1, and it must use the
                // same 2_2 viewer that the request method's final branch queued.
                digitalAssistantContext.IsNaturalFocusAvailable = settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_2>()
                    .NaturalFocusAvailable
                    .Value
                    .ToBool()
                    || settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_2>()
                    .MultiSourceCompressionAvailable
                    .Value
                    .ToBool();

                digitalAssistantContext.IsNaturalFocusActivated = settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_2>()
                    .NaturalFocusActive
                    .GetValueInProgram(programId)
                    .ToBool()
                    || settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_2>()
                    .MultiSourceCompressionActive
                    .GetValueInProgram(programId)
                    .ToBool();

                digitalAssistantContext.NaturalFocusStrengthPreset = settingsViewer
                    .SelectService<NaturalFocusService.SettingViewer_2_2>()
                    .NaturalFocusStrengthPreset
                    .Value
                    .Name;
            }
        }

        /// <summary>
        /// Queues a write of the natural focus strength preset; it reads nothing back and does not
        /// touch the context DTO.
        /// </summary>
        public void AddActorSettingsRequest(Component.DigitalAssistant.Models.ActorSettings actorSettings, IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            // A null or empty strength means there is nothing to set. Because this check comes
            // before the contract lookup, no "not available" message is logged in that case
            // either.
            if (String.IsNullOrEmpty(actorSettings.NaturalFocusStrength))
                return;

            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != NaturalFocusService.Service.Id))
            {
                Log.Message($"{NaturalFocusService.Service.Name} not available.");
                return;
            }
            
            // Single throws when more than one contract carries the service id.
            var version = fapiContracts.Single(x => x.Id == NaturalFocusService.Service.Id).Version;
            var naturalFocusStrength = actorSettings.NaturalFocusStrength;

            // The string is cast to the preset step type of the matching version. Versions 2.0 and
            // 2.1 have their own step types, and every other version uses the 2_2 step type and
            // service.
            if (version is { Major: 2, Minor: 0 })
            {
                fapiRequestGenerator
                    .SelectService<NaturalFocusService.Communication_2_0>()
                    .SetNaturalFocusStrengthPreset((NaturalFocusStrengthPresetStep_2_0)naturalFocusStrength);
            }
            else if (version is { Major: 2, Minor: 1 })
            {
                fapiRequestGenerator
                    .SelectService<NaturalFocusService.Communication_2_1>()
                    .SetNaturalFocusStrengthPreset((NaturalFocusStrengthPresetStep_2_1)naturalFocusStrength);
            }
            else
            {
                fapiRequestGenerator
                    .SelectService<NaturalFocusService.Communication_2_2>()
                    .SetNaturalFocusStrengthPreset((NaturalFocusStrengthPresetStep_2_2)naturalFocusStrength);
            }
        }
    }
}
