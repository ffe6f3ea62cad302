/*
 * Turns the service version a device reports into version-specific snapshot reads for the digital
 * assistant context. AddContextInformationRequest looks up the version of the contract whose Id
 * equals Service.Id. It then queues snapshot getters on the matching Communication type of the
 * request generator. AddContextInformationResult repeats the same lookup and copies the values
 * from the matching SettingViewer type into a DigitalAssistantContextInformationDto. Each branch
 * of the result switch reads exactly the settings that the same branch of the request switch asks
 * for, so changing one switch needs the matching change in the other. Both switches fall back to
 * the 16.2 types for any version they do not list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiService.Datalogging;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Holds no fields; both methods depend only on their arguments and on Service's Id and Name,
    /// so separate calls do not affect one another.
    /// </summary>
    internal class Datalogging : IDatalogging
    {
        /// <summary>
        /// Adds to fapiRequestGenerator the snapshot get requests suited to the reported service
        /// version, and adds none when the service is absent.
        /// </summary>
        public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            // An array is searched as is, and any other sequence is copied into one first; a null
            // contracts throws ArgumentNullException from ToArray. If several contracts share
            // Service.Id, the first one's version wins. A missing contract and a contract without
            // a version both give null.
            var serviceVersion = (contracts as IFapiContract[] ?? contracts.ToArray()).FirstOrDefault(x => x.Id == Service.Id)?.Version;

            // Without the service there is nothing to request, so the call only logs the service
            // name and leaves the generator unchanged.
            if (serviceVersion == null)
            {
                Log.Message($"{Service.Name} not available.");
                return;
            }

            // Major selects the case and the when guard checks Minor, so only the exact pairs
            // listed match. For example, 9.6 picks Communication_9_6, while 9.1 or 10.0 match no
            // case and fall to the default.
            switch (serviceVersion.Major)
            {
                // 2.1 is the lowest version with its own branch and asks for the four basic
                // snapshots: classes, estimated SNR, wind activity and level.
                case 2 when serviceVersion.Minor == 1:
                    fapiRequestGenerator.SelectService<Communication_2_1>()
                        .GetSnapshotClasses()
                        .GetSnapshotEstimatedSnr()
                        .GetSnapshotWindActivity()
                        .GetSnapshotLevel();
                    break;
                case 5 when serviceVersion.Minor == 0:
                    fapiRequestGenerator.SelectService<Communication_5_0>()
                        .GetSnapshotClasses()
                        .GetSnapshotEstimatedSnr()
                        .GetSnapshotWindActivity()
                        .GetSnapshotLevel();
                    break;
                case 5 when serviceVersion.Minor == 2:
                    fapiRequestGenerator.SelectService<Communication_5_2>()
                        .GetSnapshotClasses()
                        .GetSnapshotEstimatedSnr()
                        .GetSnapshotWindActivity()
                        .GetSnapshotLevel();
                    break;
                case 9 when serviceVersion.Minor == 0:
                    fapiRequestGenerator.SelectService<Communication_9_0>()
                        .GetSnapshotClasses()
                        .GetSnapshotEstimatedSnr()
                        .GetSnapshotWindActivity()
                        .GetSnapshotLevel();
                    break;
                case 9 when serviceVersion.Minor == 3:
                    fapiRequestGenerator.SelectService<Communication_9_3>()
                        .GetSnapshotClasses()
                        .GetSnapshotEstimatedSnr()
                        .GetSnapshotWindActivity()
                        .GetSnapshotLevel();
                    break;
                case 9 when serviceVersion.Minor == 6:
                    fapiRequestGenerator.SelectService<Communication_9_6>()
                        .GetSnapshotClasses()
                        .GetSnapshotEstimatedSnr()
                        .GetSnapshotWindActivity()
                        .GetSnapshotLevel();
                    break;
                case 9 when serviceVersion.Minor == 9:
                    fapiRequestGenerator.SelectService<Communication_9_9>()
                        .GetSnapshotClasses()
                        .GetSnapshotEstimatedSnr()
                        .GetSnapshotWindActivity()
                        .GetSnapshotLevel();
                    break;
                // From 13.0 on, the three region beam snapshots are requested in addition to the
                // four basic ones.
                case 13 when serviceVersion.Minor == 0:
                    fapiRequestGenerator.SelectService<Communication_13_0>()
                        .GetSnapshotClasses()
                        .GetSnapshotEstimatedSnr()
                        .GetSnapshotWindActivity()
                        .GetSnapshotLevel()
                        .GetSnapshotRegionBeamConv()
                        .GetSnapshotRegionBeamFrontal()
                        .GetSnapshotRegionBeamLateral();
                    break;
                // 13.2 adds own voice and the two link status reads, which already use the SND
                // names that 16.2 uses throughout.
                case 13 when serviceVersion.Minor == 2:
                    fapiRequestGenerator.SelectService<Communication_13_2>()
                        .GetSnapshotClasses()
                        .GetSnapshotEstimatedSnr()
                        .GetSnapshotWindActivity()
                        .GetSnapshotLevel()
                        .GetSnapshotOwnVoice()
                        .GetSnapshotRegionBeamConv()
                        .GetSnapshotRegionBeamFrontal()
                        .GetSnapshotRegionBeamLateral()
                        .GetSNDRegionBeamLinkStatusSca()
                        .GetSNDRegionBeamLinkStatusLis();
                    break;
                // Every version not listed above, whether older or newer, is treated as 16.2. Its
                // getters all carry the SND prefix and mirror the 13.2 list except own voice.
                default:
                    fapiRequestGenerator.SelectService<Communication_16_2>()
                        .GetSNDClasses()
                        .GetSNDEstimatedSnr()
                        .GetSNDWindActivity()
                        .GetSNDLevel()
                        .GetSNDRegionBeamConv()
                        .GetSNDRegionBeamFrontal()
                        .GetSNDRegionBeamLateral()
                        .GetSNDRegionBeamLinkStatusSca()
                        .GetSNDRegionBeamLinkStatusLis();
                    break;
            }
        }

        /// <summary>
        /// Copies the values for the reported service version from settingsViewer into
        /// digitalAssistantContext, casting each one to the DTO field's type. Fields a version does
        /// not read keep whatever the DTO already held. For 2.1 through 9.9, only the four basic
        /// snapshot fields change.
        /// </summary>
        public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, DigitalAssistantContextInformationDto digitalAssistantContext)
        {
            // Same lookup as in the request method, so both methods choose the same branch for the
            // same contracts and log the same message when the service is missing.
            var serviceVersion = (contracts as IFapiContract[] ?? contracts.ToArray()).FirstOrDefault(x => x.Id == Service.Id)?.Version;

            if (serviceVersion == null)
            {
                Log.Message($"{Service.Name} not available.");
                return;
            }

            // The cases match the request switch one for one, so each branch reads back only the
            // settings that switch asked for at that version.
            switch (serviceVersion.Major)
            {
                case 2 when serviceVersion.Minor == 1:
                    digitalAssistantContext.SnapshotClasses = (uint)settingsViewer.SelectService<SettingViewer_2_1>().SnapshotClasses.Value;
                    digitalAssistantContext.SnapshotEstimatedSnr = (uint)settingsViewer.SelectService<SettingViewer_2_1>().SnapshotEstimatedSnr.Value;
                    digitalAssistantContext.SnapshotWindActivity = (uint)settingsViewer.SelectService<SettingViewer_2_1>().SnapshotWindActivity.Value;
                    digitalAssistantContext.SnapshotLevels = (uint)settingsViewer.SelectService<SettingViewer_2_1>().SnapshotLevel.Value;
                    break;
                case 5 when serviceVersion.Minor == 0:
                    digitalAssistantContext.SnapshotClasses = (uint)settingsViewer.SelectService<SettingViewer_5_0>().SnapshotClasses.Value;
                    digitalAssistantContext.SnapshotEstimatedSnr = (uint)settingsViewer.SelectService<SettingViewer_5_0>().SnapshotEstimatedSnr.Value;
                    digitalAssistantContext.SnapshotWindActivity = (uint)settingsViewer.SelectService<SettingViewer_5_0>().SnapshotWindActivity.Value;
                    digitalAssistantContext.SnapshotLevels = (uint)settingsViewer.SelectService<SettingViewer_5_0>().SnapshotLevel.Value;
                    break;
                case 5 when serviceVersion.Minor == 2:
                    digitalAssistantContext.SnapshotClasses = (uint)settingsViewer.SelectService<SettingViewer_5_2>().SnapshotClasses.Value;
                    digitalAssistantContext.SnapshotEstimatedSnr = (uint)settingsViewer.SelectService<SettingViewer_5_2>().SnapshotEstimatedSnr.Value;
                    digitalAssistantContext.SnapshotWindActivity = (uint)settingsViewer.SelectService<SettingViewer_5_2>().SnapshotWindActivity.Value;
                    digitalAssistantContext.SnapshotLevels = (uint)settingsViewer.SelectService<SettingViewer_5_2>().SnapshotLevel.Value;
                    break;
                case 9 when serviceVersion.Minor == 0:
                    digitalAssistantContext.SnapshotClasses = (uint)settingsViewer.SelectService<SettingViewer_9_0>().SnapshotClasses.Value;
                    digitalAssistantContext.SnapshotEstimatedSnr = (uint)settingsViewer.SelectService<SettingViewer_9_0>().SnapshotEstimatedSnr.Value;
                    digitalAssistantContext.SnapshotWindActivity = (uint)settingsViewer.SelectService<SettingViewer_9_0>().SnapshotWindActivity.Value;
                    digitalAssistantContext.SnapshotLevels = (uint)settingsViewer.SelectService<SettingViewer_9_0>().SnapshotLevel.Value;
                    break;
                case 9 when serviceVersion.Minor == 3:
                    digitalAssistantContext.SnapshotClasses = (uint)settingsViewer.SelectService<SettingViewer_9_3>().SnapshotClasses.Value;
                    digitalAssistantContext.SnapshotEstimatedSnr = (uint)settingsViewer.SelectService<SettingViewer_9_3>().SnapshotEstimatedSnr.Value;
                    digitalAssistantContext.SnapshotWindActivity = (uint)settingsViewer.SelectService<SettingViewer_9_3>().SnapshotWindActivity.Value;
                    digitalAssistantContext.SnapshotLevels = (uint)settingsViewer.SelectService<SettingViewer_9_3>().SnapshotLevel.Value;
                    break;
                case 9 when serviceVersion.Minor == 6:
                    digitalAssistantContext.SnapshotClasses = (uint)settingsViewer.SelectService<SettingViewer_9_6>().SnapshotClasses.Value;
                    digitalAssistantContext.SnapshotEstimatedSnr = (uint)settingsViewer.SelectService<SettingViewer_9_6>().SnapshotEstimatedSnr.Value;
                    digitalAssistantContext.SnapshotWindActivity = (uint)settingsViewer.SelectService<SettingViewer_9_6>().SnapshotWindActivity.Value;
                    digitalAssistantContext.SnapshotLevels = (uint)settingsViewer.SelectService<SettingViewer_9_6>().SnapshotLevel.Value;
                    break;
                case 9 when serviceVersion.Minor == 9:
                    digitalAssistantContext.SnapshotClasses = (uint)settingsViewer.SelectService<SettingViewer_9_9>().SnapshotClasses.Value;
                    digitalAssistantContext.SnapshotEstimatedSnr = (uint)settingsViewer.SelectService<SettingViewer_9_9>().SnapshotEstimatedSnr.Value;
                    digitalAssistantContext.SnapshotWindActivity = (uint)settingsViewer.SelectService<SettingViewer_9_9>().SnapshotWindActivity.Value;
                    digitalAssistantContext.SnapshotLevels = (uint)settingsViewer.SelectService<SettingViewer_9_9>().SnapshotLevel.Value;
                    break;
                // 13.0 also fills the three region beam fields, which are cast to float, while the
                // four basic values stay uint.
                case 13 when serviceVersion.Minor == 0:
                    digitalAssistantContext.SnapshotClasses = (uint)settingsViewer.SelectService<SettingViewer_13_0>().SnapshotClasses.Value;
                    digitalAssistantContext.SnapshotEstimatedSnr = (uint)settingsViewer.SelectService<SettingViewer_13_0>().SnapshotEstimatedSnr.Value;
                    digitalAssistantContext.SnapshotWindActivity = (uint)settingsViewer.SelectService<SettingViewer_13_0>().SnapshotWindActivity.Value;
                    digitalAssistantContext.SnapshotLevels = (uint)settingsViewer.SelectService<SettingViewer_13_0>().SnapshotLevel.Value;
                    digitalAssistantContext.SnapshotRegionBeamConv = (float)settingsViewer.SelectService<SettingViewer_13_0>().SnapshotRegionBeamConv.Value;
                    digitalAssistantContext.SnapshotRegionBeamFrontal = (float)settingsViewer.SelectService<SettingViewer_13_0>().SnapshotRegionBeamFrontal.Value;
                    digitalAssistantContext.SnapshotRegionBeamLateral = (float)settingsViewer.SelectService<SettingViewer_13_0>().SnapshotRegionBeamLateral.Value;
                    break;
                // 13.2 stores own voice as an int and writes its two link status settings into
                // SnapshotRegionBeamSca and SnapshotRegionBeamLis.
                case 13 when serviceVersion.Minor == 2:
                    digitalAssistantContext.SnapshotClasses = (uint)settingsViewer.SelectService<SettingViewer_13_2>().SnapshotClasses.Value;
                    digitalAssistantContext.SnapshotEstimatedSnr = (uint)settingsViewer.SelectService<SettingViewer_13_2>().SnapshotEstimatedSnr.Value;
                    digitalAssistantContext.SnapshotWindActivity = (uint)settingsViewer.SelectService<SettingViewer_13_2>().SnapshotWindActivity.Value;
                    digitalAssistantContext.SnapshotLevels = (uint)settingsViewer.SelectService<SettingViewer_13_2>().SnapshotLevel.Value;
                    digitalAssistantContext.SnapshotOwnVoice = (int)settingsViewer.SelectService<SettingViewer_13_2>().SnapshotOwnVoice.Value;
                    digitalAssistantContext.SnapshotRegionBeamConv = (float)settingsViewer.SelectService<SettingViewer_13_2>().SnapshotRegionBeamConv.Value;
                    digitalAssistantContext.SnapshotRegionBeamFrontal = (float)settingsViewer.SelectService<SettingViewer_13_2>().SnapshotRegionBeamFrontal.Value;
                    digitalAssistantContext.SnapshotRegionBeamLateral = (float)settingsViewer.SelectService<SettingViewer_13_2>().SnapshotRegionBeamLateral.Value;
                    // The SND link status settings go into the fields named SnapshotRegionBeamSca
                    // and SnapshotRegionBeamLis; the DTO has no separate link status fields.
                    digitalAssistantContext.SnapshotRegionBeamSca = (float)settingsViewer.SelectService<SettingViewer_13_2>().SNDRegionBeamLinkStatusSca.Value;
                    digitalAssistantContext.SnapshotRegionBeamLis = (float)settingsViewer.SelectService<SettingViewer_13_2>().SNDRegionBeamLinkStatusLis.Value;
                    break;
                // Fallback for every unlisted version. The SND-prefixed 16.2 settings are written
                // into the same Snapshot fields the older branches use, so callers see one DTO
                // shape whatever the version. SnapshotOwnVoice is not set here.
                default:
                    digitalAssistantContext.SnapshotClasses = (uint)settingsViewer.SelectService<SettingViewer_16_2>().SNDClasses.Value;
                    digitalAssistantContext.SnapshotEstimatedSnr = (uint)settingsViewer.SelectService<SettingViewer_16_2>().SNDEstimatedSnr.Value;
                    digitalAssistantContext.SnapshotWindActivity = (uint)settingsViewer.SelectService<SettingViewer_16_2>().SNDWindActivity.Value;
                    digitalAssistantContext.SnapshotLevels = (uint)settingsViewer.SelectService<SettingViewer_16_2>().SNDLevel.Value;
                    digitalAssistantContext.SnapshotRegionBeamConv = (float)settingsViewer.SelectService<SettingViewer_16_2>().SNDRegionBeamConv.Value;
                    digitalAssistantContext.SnapshotRegionBeamFrontal = (float)settingsViewer.SelectService<SettingViewer_16_2>().SNDRegionBeamFrontal.Value;
                    digitalAssistantContext.SnapshotRegionBeamLateral = (float)settingsViewer.SelectService<SettingViewer_16_2>().SNDRegionBeamLateral.Value;
                    digitalAssistantContext.SnapshotRegionBeamSca = (float)settingsViewer.SelectService<SettingViewer_16_2>().SNDRegionBeamLinkStatusSca.Value;
                    digitalAssistantContext.SnapshotRegionBeamLis = (float)settingsViewer.SelectService<SettingViewer_16_2>().SNDRegionBeamLinkStatusLis.Value;
                    break;
            }
        }
    }
}
