/*
 * Bridges own voice detection between the digital assistant and the device service, choosing
 * between 3.0 and 4.0 service types by the contract version. AddContextInformationRequest queues
 * reads of the enable flag, the training result and the strength. AddContextInformationResult
 * reads those three settings back from the setting viewer into the context DTO.
 * AddActorSettingsRequest queues a write of the strength named in the actor settings. Each method
 * first looks for the contract whose Id equals Service.Id and, when none exists, logs and returns.
 */
using System.Collections.Generic;
using System.Linq;
using Component.DigitalAssistant.Models;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiConfiguration.OwnVoiceDetection;
using FapiAccessLayer.ProductFapiService.OwnVoiceDetection;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices;

[Register(typeof(IOwnVoiceDetection))]
internal class OwnVoiceDetection : IOwnVoiceDetection
{
    public void AddContextInformationRequest(
        IEnumerable<IFapiContract> contracts,
        IFapiRequestGenerator fapiRequestGenerator,
        int programId)
    {
        // Converting to an array keeps a lazy sequence from being enumerated twice, once in All
        // and once in Single.
        var contractsArray = contracts as IFapiContract[] ?? contracts.ToArray();

        if (contractsArray.All(x => x.Id != (long)Service.Id))
        {
            Log.Message($"{Service.Name} not available.", string.Empty, LogChannels.Null);
            return;
        }

        // Single throws if several contracts share the id; the case where none does has already
        // returned above.
        var version = contractsArray.Single(x => x.Id == (long)Service.Id).Version;

        // Only exactly 3.0 takes the 3_0 path; every other version, such as 3.1 or 5.0, falls
        // through to the 4_0 types.
        if (version.Major == 3 && version.Minor == 0)
        {
            // Only the enable flag is read per program; the training result and the strength take
            // no programId.
            fapiRequestGenerator
                .SelectService<Communication_3_0>()
                .GetOvdApplicationEnable(programId)
                .GetOvdTrainingSuccessful()
                .GetOvdStrength();
        }

        else
        {
            fapiRequestGenerator
                .SelectService<Communication_4_0>()
                .GetOvdApplicationEnable(programId)
                .GetOvdTrainingSuccessful()
                .GetOvdStrength();
        }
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

        // Uses the same version test as AddContextInformationRequest, so the SettingViewer type
        // read here matches the Communication type that queued the requests.
        if (version.Major == 3 && version.Minor == 0)
        {
            digitalAssistantContext.IsOvdApplicationEnabled = settingsViewer
                .SelectService<SettingViewer_3_0>()
                .OvdApplicationEnable
                .GetValueInProgram(programId)
                .ToBool();

            digitalAssistantContext.IsOvdTrainingSuccessful = settingsViewer
                .SelectService<SettingViewer_3_0>()
                .OvdTrainingSuccessful
                .Value.ToBool();

            // Strength is exposed as the step's Name string; AddActorSettingsRequest also takes a
            // string and casts it to a step type.
            digitalAssistantContext.OvdStrength = settingsViewer
                .SelectService<SettingViewer_3_0>()
                .OvdStrength
                .Value.Name;
        }

        else
        {
            digitalAssistantContext.IsOvdApplicationEnabled = settingsViewer
                .SelectService<SettingViewer_4_0>()
                .OvdApplicationEnable
                .GetValueInProgram(programId)
                .ToBool();

            digitalAssistantContext.IsOvdTrainingSuccessful = settingsViewer
                .SelectService<SettingViewer_4_0>()
                .OvdTrainingSuccessful
                .Value.ToBool();

            digitalAssistantContext.OvdStrength = settingsViewer
                .SelectService<SettingViewer_4_0>()
                .OvdStrength
                .Value.Name;
        }
    }

    public void AddActorSettingsRequest(
        ActorSettings actorSettings,
        IEnumerable<IFapiContract> contracts,
        IFapiRequestGenerator fapiRequestGenerator)
    {
        // A null or empty strength means there is nothing to set, so the method returns before the
        // contract check and logs nothing.
        if (string.IsNullOrEmpty(actorSettings.OwnVoiceStrength))
        {
            return;
        }

        var contractsArray = contracts as IFapiContract[] ?? contracts.ToArray();

        if (contractsArray.All(x => x.Id != (long)Service.Id))
        {
            Log.Message($"{Service.Name} not available.", string.Empty, LogChannels.Null);
            return;
        }

        var version = contractsArray.Single(x => x.Id == (long)Service.Id).Version;

        var stepName = actorSettings.OwnVoiceStrength;

        // Same version test as the other methods: 3.0 casts the string to OvdStrengthStep_3_0, and
        // any other version casts it to OvdStrengthStep_4_0.
        if (version.Major == 3 && version.Minor == 0)
        {
            fapiRequestGenerator
                .SelectService<Communication_3_0>()
                .SetOvdStrength((OvdStrengthStep_3_0)stepName);
        }

        else
        {
            fapiRequestGenerator
                .SelectService<Communication_4_0>()
                .SetOvdStrength((OvdStrengthStep_4_0)stepName);
        }
    }
}
