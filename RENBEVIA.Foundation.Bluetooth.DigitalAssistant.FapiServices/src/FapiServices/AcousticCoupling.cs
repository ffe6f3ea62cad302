/*
 * Adds reads of the acoustic-coupling earhook, ear mold and vent settings to a request, and later
 * copies their step names into the digital assistant context. Both methods look for the service's
 * contract among those reported. If it is absent they log and return; otherwise they pick a
 * versioned type from its major and minor version. The two switches map versions the same way, so
 * the result method reads through the setting viewer that matches the communication type used for
 * the request. A change to one mapping must be repeated in the other.
 */
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiService.AcousticCoupling;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices;

/// <summary>
/// Holds no state; each call works only on its arguments.
/// </summary>
class AcousticCoupling: IAcousticCoupling
{
    public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
    {
        // Materializing once lets All and Single below walk the same items without enumerating the
        // source twice; an array is reused as is.
        var contractsArray = contracts as IFapiContract[] ?? contracts.ToArray();
        // When no contract carries the service id, nothing is added to the generator, so a later
        // result call with the same contracts also finds nothing to read.
        if (contractsArray.All(x => x.Id != (long)Service.Id))
        {
            Log.Message($"{Service.Name} not available.");
            return;
        }

        // Single throws if two contracts share the service id; the check above guarantees at least
        // one exists.
        var version = contractsArray.Single(x => x.Id == (long)Service.Id).Version;
        // The when guards match exact minor versions; any pair not listed, such as 3.2, 6.3 or
        // 7.5, falls to the default and uses the 7.0 communication type.
        switch (version.Major)
        {
            case 3 when version.Minor == 0:
                // Every branch chains the same three gets, so all versions ask for identical
                // settings, only through a different type.
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.AcousticCoupling.Communication_3_0>()
                    .GetAcpEarhook()
                    .GetAcpEarMold()
                    .GetAcpVent();
                break;
            case 3 when version.Minor == 4:
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.AcousticCoupling.Communication_3_4>()
                    .GetAcpEarhook()
                    .GetAcpEarMold()
                    .GetAcpVent();
                break;
            case 6 when version.Minor == 0:
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.AcousticCoupling.Communication_6_0>()
                    .GetAcpEarhook()
                    .GetAcpEarMold()
                    .GetAcpVent();
                break;
            case 6 when version.Minor == 1:
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.AcousticCoupling.Communication_6_1>()
                    .GetAcpEarhook()
                    .GetAcpEarMold()
                    .GetAcpVent();
                break;
            case 6 when version.Minor == 2:
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.AcousticCoupling.Communication_6_2>()
                    .GetAcpEarhook()
                    .GetAcpEarMold()
                    .GetAcpVent();
                break;
            // The default also covers versions above 7, so newer devices are addressed with the
            // 7.0 type.
            default:
                fapiRequestGenerator
                    .SelectService<FapiAccessLayer.ProductFapiService.AcousticCoupling.Communication_7_0>()
                    .GetAcpEarhook()
                    .GetAcpEarMold()
                    .GetAcpVent();
                break;
        }
    }

    /// <summary>
    /// Must receive the same contracts as the request call so the version choice matches; it writes
    /// three step names into the supplied context object.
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
            // Braces give each case its own scope, so the local settingViewer can be declared in
            // every branch.
            case 3 when version.Minor == 0:
                {
                    var settingViewer = settingsViewer.SelectService<SettingViewer_3_0>();
                    // The value is cast to Step and its Name stored; a value of another type makes
                    // the cast throw.
                    digitalAssistantContext.AcpEarhook = ((Step)settingViewer.AcpEarhook.Value).Name;
                    digitalAssistantContext.AcpEarMold = ((Step)settingViewer.AcpEarMold.Value).Name;
                    digitalAssistantContext.AcpVent = ((Step)settingViewer.AcpVent.Value).Name;
                    break;
                }
            case 3 when version.Minor == 4:
                {
                    var settingViewer = settingsViewer.SelectService<SettingViewer_3_4>();
                    digitalAssistantContext.AcpEarhook = ((Step)settingViewer.AcpEarhook.Value).Name;
                    digitalAssistantContext.AcpEarMold = ((Step)settingViewer.AcpEarMold.Value).Name;
                    digitalAssistantContext.AcpVent = ((Step)settingViewer.AcpVent.Value).Name;
                    break;
                }
            case 6 when version.Minor == 0:
                {
                    var settingViewer = settingsViewer.SelectService<SettingViewer_6_0>();
                    digitalAssistantContext.AcpEarhook = ((Step)settingViewer.AcpEarhook.Value).Name;
                    digitalAssistantContext.AcpEarMold = ((Step)settingViewer.AcpEarMold.Value).Name;
                    digitalAssistantContext.AcpVent = ((Step)settingViewer.AcpVent.Value).Name;
                    break;
                }
            case 6 when version.Minor == 1:
                {
                    var settingViewer = settingsViewer.SelectService<SettingViewer_6_1>();
                    digitalAssistantContext.AcpEarhook = ((Step)settingViewer.AcpEarhook.Value).Name;
                    digitalAssistantContext.AcpEarMold = ((Step)settingViewer.AcpEarMold.Value).Name;
                    digitalAssistantContext.AcpVent = ((Step)settingViewer.AcpVent.Value).Name;
                    break;
                }
            case 6 when version.Minor == 2:
                {
                    var settingViewer = settingsViewer.SelectService<SettingViewer_6_2>();
                    digitalAssistantContext.AcpEarhook = ((Step)settingViewer.AcpEarhook.Value).Name;
                    digitalAssistantContext.AcpEarMold = ((Step)settingViewer.AcpEarMold.Value).Name;
                    digitalAssistantContext.AcpVent = ((Step)settingViewer.AcpVent.Value).Name;
                    break;
                }
            // Mirrors the request default: 6.3 or 8.0 alike are read through the 7.0 viewer.
            default:
                {
                    var settingViewer = settingsViewer.SelectService<SettingViewer_7_0>();
                    digitalAssistantContext.AcpEarhook = ((Step)settingViewer.AcpEarhook.Value).Name;
                    digitalAssistantContext.AcpEarMold = ((Step)settingViewer.AcpEarMold.Value).Name;
                    digitalAssistantContext.AcpVent = ((Step)settingViewer.AcpVent.Value).Name;
                    break;
                }
        }
    }
}
