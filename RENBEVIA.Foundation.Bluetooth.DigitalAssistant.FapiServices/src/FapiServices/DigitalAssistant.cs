/*
 * Reads digital assistant settings from a device service through paired calls. Each Add…Request
 * method queues reads or a write on a request generator, and the matching Get…Result or
 * AddContextInformationResult method reads those same settings back from a setting viewer. Every
 * public method first checks the contract list for the digital assistant service id. When the id
 * is missing, it logs a message and stops: request methods queue nothing, and result methods
 * return false, Guid.Empty or leave the DTO unchanged. Whatever the contract version, the calls go
 * through the version 1_0 communication and setting viewer types.
 */
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiService;
using FapiAccessLayer.ProductFapiService.DigitalAssistant;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Logger;
using DigitalAssistantService = FapiAccessLayer.ProductFapiService.DigitalAssistant.Service;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Holds no state of its own, because every method gets the contracts, generator or viewer as
    /// arguments, so one instance can serve any number of devices.
    /// </summary>
    internal class DigitalAssistant : IDigitalAssistant
    {
        #region Context-Information

        /// <summary>
        /// Queues, in one chain, the four reads that AddContextInformationResult later consumes:
        /// enable flag, GUID, four-band level meter and settings-changed flag.
        /// </summary>
        public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            // Materialises the sequence once so that All and Single below do not enumerate a lazy
            // source twice; an array argument is reused without copying.
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            // All is true for an empty list, so an empty contract list takes this early exit like
            // a list without the service.
            if (fapiContracts.All(x => x.Id != DigitalAssistantService.Id))
            {
                Log.Message($"{DigitalAssistantService.Name} not available.");
                return;
            }

            // Single throws if two contracts share the service id; the check above already
            // guarantees that at least one is present.
            var settingsContract = fapiContracts.Single(x => x.Id == DigitalAssistantService.Id);
            var major = settingsContract.Version.Major;

            fapiRequestGenerator.SelectService<Communication_1_0>()
                .GetDigitalAssistantEnable()
                .GetDigitalAssistantGuid()
                .GetFourBandLevelMeter()
                .GetDigitalAssistantSettingsChanged();
        }

        /// <summary>
        /// Fills the passed DTO in place and returns nothing, so on the early exit the caller's DTO
        /// keeps whatever values it had before.
        /// </summary>
        public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, DigitalAssistantContextInformationDto digitalAssistantContext)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != DigitalAssistantService.Id))
            {
                Log.Message($"{DigitalAssistantService.Name} not available.");
                return;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == DigitalAssistantService.Id);
            var major = settingsContract.Version.Major;

            digitalAssistantContext.IsDigitalAssistantEnabled = settingsViewer.SelectService<SettingViewer_1_0>().DigitalAssistantEnable.Value.ToBool();
            digitalAssistantContext.DigitalAssistantSettingsChanged = settingsViewer.SelectService<SettingViewer_1_0>().DigitalAssistantSettingsChanged.Value.ToBool();
            // The GUID elements arrive as doubles, each truncated to a byte, and the Guid(byte[])
            // constructor throws unless exactly 16 bytes result.
            digitalAssistantContext.DigitalAssistantGuid = new System.Guid(ConvertToByteArray(settingsViewer.SelectService<SettingViewer_1_0>().DigitalAssistantGuid.GetElements()));
            // Raw uint elements, one per band, are turned into the band-to-level map by
            // CreateFourBandLevelMeter.
            digitalAssistantContext.DigitalAssistantFourBandLevelMeter = CreateFourBandLevelMeter(settingsViewer.SelectService<SettingViewer_1_0>().FourBandLevelMeter.GetRawElements());
        }

        #endregion

        #region Id
        /// <summary>
        /// Queues only the GUID read, which is the one value GetIdResult needs.
        /// </summary>
        public void AddIdRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != DigitalAssistantService.Id))
            {
                Log.Message($"{DigitalAssistantService.Name} not available.");
                return;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == DigitalAssistantService.Id);
            var major = settingsContract.Version.Major;

            fapiRequestGenerator.SelectService<Communication_1_0>()
                .GetDigitalAssistantGuid();
        }

        /// <summary>
        /// Returns Guid.Empty, not an exception, when the service is absent.
        /// </summary>
        public System.Guid GetIdResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != DigitalAssistantService.Id))
            {
                Log.Message($"{DigitalAssistantService.Name} not available.");
                return System.Guid.Empty;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == DigitalAssistantService.Id);
            var major = settingsContract.Version.Major;

            // Does the same double-to-byte truncation as ConvertToByteArray, inline; 16 elements
            // are needed for the constructor to succeed.
            return new System.Guid(settingsViewer.SelectService<SettingViewer_1_0>()
                .DigitalAssistantGuid.GetElements().Select(x => (byte)x).ToArray());

        }
        #endregion

        #region IsEnabled

        public void AddIsEnabledRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != DigitalAssistantService.Id))
            {
                Log.Message($"{DigitalAssistantService.Name} not available.");
                return;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == DigitalAssistantService.Id);
            var major = settingsContract.Version.Major;

            fapiRequestGenerator.SelectService<Communication_1_0>()
                .GetDigitalAssistantEnable();
        }

        /// <summary>
        /// Returns false both when the service is absent and when the device reports the feature as
        /// off.
        /// </summary>
        public bool GetIsEnabledResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != DigitalAssistantService.Id))
            {
                Log.Message($"{DigitalAssistantService.Name} not available.");
                return false;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == DigitalAssistantService.Id);
            var major = settingsContract.Version.Major;

            var isEnabled = settingsViewer.SelectService<SettingViewer_1_0>().DigitalAssistantEnable.Value;
            return isEnabled.ToBool();
        }

        #endregion

        #region IsAvailable

        /// <summary>
        /// Availability is not part of the context-information request, so this pair is the only
        /// path in this class that reads it.
        /// </summary>
        public void AddIsAvailableRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != DigitalAssistantService.Id))
            {
                Log.Message($"{DigitalAssistantService.Name} not available.");
                return;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == DigitalAssistantService.Id);
            var major = settingsContract.Version.Major;

            fapiRequestGenerator.SelectService<Communication_1_0>()
                .GetDigitalAssistantAvailable();
        }

        public bool GetIsAvailableResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != DigitalAssistantService.Id))
            {
                Log.Message($"{DigitalAssistantService.Name} not available.");
                return false;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == DigitalAssistantService.Id);
            var major = settingsContract.Version.Major;

            var isAvailable = settingsViewer.SelectService<SettingViewer_1_0>().DigitalAssistantAvailable.Value;
            return isAvailable.ToBool();
        }

        #endregion

        #region WasChanged

        public void AddWasChangedReadRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != DigitalAssistantService.Id))
            {
                Log.Message($"{DigitalAssistantService.Name} not available.");
                return;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == DigitalAssistantService.Id);
            var major = settingsContract.Version.Major;

            fapiRequestGenerator.SelectService<Communication_1_0>()
                .GetDigitalAssistantSettingsChanged();
        }

        /// <summary>
        /// The only write in this class: it sets the settings-changed flag on the device instead of
        /// reading it.
        /// </summary>
        public void AddWasChangedWriteRequest(bool isDigitalAssistantSettingsChanged, IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != DigitalAssistantService.Id))
            {
                Log.Message($"{DigitalAssistantService.Name} not available.");
                return;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == DigitalAssistantService.Id);
            var major = settingsContract.Version.Major;

            fapiRequestGenerator.SelectService<Communication_1_0>()
                .SetDigitalAssistantSettingsChanged(isDigitalAssistantSettingsChanged ? OnOffLowercaseStep.On : OnOffLowercaseStep.Off);
        }

        /// <summary>
        /// Reads back the flag queued by AddWasChangedReadRequest and returns false when the
        /// service is absent.
        /// </summary>
        public bool GetWasChangedResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer)
        {
            var fapiContracts = contracts as IFapiContract[] ?? contracts.ToArray();

            if (fapiContracts.All(x => x.Id != DigitalAssistantService.Id))
            {
                Log.Message($"{DigitalAssistantService.Name} not available.");
                return false;
            }

            var settingsContract = fapiContracts.Single(x => x.Id == DigitalAssistantService.Id);
            var major = settingsContract.Version.Major;

            var wasChanged = settingsViewer.SelectService<SettingViewer_1_0>().DigitalAssistantSettingsChanged.Value;
            return wasChanged.ToBool();
        }
        #endregion

        /// <summary>
        /// Maps element position to band: index i becomes (FourBandLevel)(i + 1). For example, [10,
        /// 20, 30, 40] gives bands 1 to 4 with levels 10, 20, 30 and 40. The enum cast does not
        /// check that the number is a defined member, so the element count alone decides how many
        /// entries are added.
        /// </summary>
        private static FourBandLevelMeter CreateFourBandLevelMeter(IReadOnlyCollection<uint> answerValues)
        {
            var fourBandLevelMeter = new FourBandLevelMeter();

            for (var i = 0; i < answerValues.Count; i++)
            {
                var fourBandLevel = (FourBandLevel)(i + 1);
                // ElementAt gives positional access, because IReadOnlyCollection has no indexer.
                var energyLevel = (int)(answerValues.ElementAt(i));

                // Each index gives a distinct key, so one call never adds the same band twice.
                fourBandLevelMeter.FourBandLevels.Add(fourBandLevel, energyLevel);
            }

            return fourBandLevelMeter;
        }

        /// <summary>
        /// Each double is truncated toward zero when cast, so 200.0 becomes 200.
        /// </summary>
        private static byte[] ConvertToByteArray(IReadOnlyCollection<double> answerValues)
        {
            return answerValues.Select(answer => (byte)answer).ToArray();
        }
    }
}
