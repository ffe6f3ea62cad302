/*
 * Reads the region beam enable setting into the digital assistant context across three service
 * versions. AddContextInformationRequest queues the read on the request generator, and
 * AddContextInformationResult copies the value from the setting viewer into RegionBeamEnabled.
 * Both look up the contract matching Service.Id, log and return when it is missing, and pick the
 * service types with the same version switch.
 */
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiService.RegionBeam;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices;

[Register(typeof(IRegionBeam))]
internal class RegionBeam : IRegionBeam
{
    public void AddContextInformationRequest(
        IEnumerable<IFapiContract> contracts,
        IFapiRequestGenerator fapiRequestGenerator,
        int programId)
    {
        var contractsArray = contracts as IFapiContract[] ?? contracts.ToArray();

        if (contractsArray.All(x => x.Id != (long)Service.Id))
        {
            Log.Message($"{Service.Name} not available.", string.Empty, LogChannels.Null);
            return;
        }

        var version = contractsArray.Single(x => x.Id == (long)Service.Id).Version;

        // Version 1.4 maps to the 1_4 types and 2.2 to the 2_2 types. Every other version takes
        // the 2_3 types in the default branch, for example 1.5 (major 1, but the guard fails) or
        // 3.0.
        switch (version.Major)
        {
            case 1 when version.Minor == 4:
                // In 1.4 the getter takes no program argument, so programId has no effect for this
                // version.
                fapiRequestGenerator
                    .SelectService<Communication_1_4>()
                    .GetRegionBeamEnable();
                break;
            case 2 when version.Minor == 2:
                fapiRequestGenerator
                    .SelectService<Communication_2_2>()
                    .GetRegionBeamEnable(programId);
                break;
            default:
                fapiRequestGenerator
                    .SelectService<Communication_2_3>()
                    .GetRegionBeamEnable(programId);
                break;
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

        // This switch must stay in step with the one in AddContextInformationRequest so the value
        // read back comes from the same service version whose request was queued.
        switch (version.Major)
        {
            case 1 when version.Minor == 4:
                // 1.4 exposes a single Value rather than a per-program one, matching its request,
                // which took no programId.
                digitalAssistantContext.RegionBeamEnabled = settingsViewer
                    .SelectService<SettingViewer_1_4>()
                    .RegionBeamEnable
                    .Value;
                break;
            case 2 when version.Minor == 2:
                digitalAssistantContext.RegionBeamEnabled = settingsViewer
                    .SelectService<SettingViewer_2_2>()
                    .RegionBeamEnable
                    .GetValueInProgram(programId);
                break;
            default:
                // Like the request's default branch, this covers every version other than 1.4 and
                // 2.2 and reads the value for the given program.
                digitalAssistantContext.RegionBeamEnabled = settingsViewer
                    .SelectService<SettingViewer_2_3>()
                    .RegionBeamEnable
                    .GetValueInProgram(programId);
                break;
        }
    }
}
