/*
 * Requests and then reads four device identification values for whichever service version the
 * device reports: company code, configured receiver size, and the high and low type values. The
 * request method queues the four getters on a version-specific Communication type. The result
 * method reads the same four settings from the matching SettingViewer type into a
 * HearingInstrumentTypeIdentifierDto. Both methods pick their branch from the same contract
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiService.DeviceIdentification;
using FapiProtocol.Core.Contracts;
using DORVINIX.SAT.Fitting.Da.FapiFramework.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Logger;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Keeps no state; each call reads the version again from its contracts.
    /// </summary>
    internal class DeviceIdentification : IDeviceIdentification
    {
        public void AddDeviceIdentificationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            // An array is used as is; other sequences are copied once, so the All and Single
            // queries below do not enumerate the source twice.
            var results = contracts as IFapiContract[] ?? contracts.ToArray();
            // Ruling out absence first lets Single below assume at least one match. Two contracts
            // sharing Service.Id would still make Single throw InvalidOperationException.
            if (results.All(x => x.Id != Service.Id))
            {
                Log.Message($"{Service.Name} not available.");
                return;
            }

            var serviceVersion = results.Single(x => x.Id == Service.Id).Version;
            
            // Only 4.0 and 5.1 get their own types; any other version, such as 4.1, 5.0 or a later
            // one, uses the 5.2 default.
            switch (serviceVersion.Major)
            {
                case 4 when serviceVersion.Minor == 0:
                    fapiRequestGenerator.SelectService<Communication_4_0>()
                        .GetIdentifiedCompanyCode()
                        .GetConfiguredReceiverSize()
                        .GetIdentifiedHiTypeHigh()
                        .GetIdentifiedHiTypeLow();
                    break;
                case 5 when serviceVersion.Minor == 1:
                    fapiRequestGenerator.SelectService<Communication_5_1>()
                        .GetIdentifiedCompanyCode()
                        .GetConfiguredReceiverSize()
                        .GetIdentifiedHiTypeHigh()
                        .GetIdentifiedHiTypeLow();
                    break;
                default:
                    fapiRequestGenerator.SelectService<Communication_5_2>()
                        .GetIdentifiedCompanyCode()
                        .GetConfiguredReceiverSize()
                        .GetIdentifiedHiTypeHigh()
                        .GetIdentifiedHiTypeLow();
                    break;
            }
        }

        /// <summary>
        /// Fills the four identifier fields of hearingInstrumentTypeIdentifierDto from
        /// settingsViewer, using the branch the request method chose for the same contracts. When
        /// the service is missing, the DTO is left untouched.
        /// </summary>
        public void AddDeviceIdentificationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, HearingInstrumentTypeIdentifierDto hearingInstrumentTypeIdentifierDto)
        {
            var results = contracts as IFapiContract[] ?? contracts.ToArray();
            if (results.All(x => x.Id != Service.Id))
            {
                Log.Message($"{Service.Name} not available.");
                return;
            }

            // Same lookup and guard as in the request method, so both methods land in the same
            // branch.
            var serviceVersion = results.Single(x => x.Id == Service.Id).Version;

            switch (serviceVersion.Major)
            {
                case 4 when serviceVersion.Minor == 0:
                    // Receiver size is read as a Step and its ID is stored, while the other three
                    // values are cast to uint directly.
                    hearingInstrumentTypeIdentifierDto.ConfiguredReceiverSize = (uint)((Step)settingsViewer.SelectService<SettingViewer_4_0>().ConfiguredReceiverSize.Value).ID;
                    hearingInstrumentTypeIdentifierDto.IdentifiedCompanyCode = (uint)settingsViewer.SelectService<SettingViewer_4_0>().IdentifiedCompanyCode.Value;
                    hearingInstrumentTypeIdentifierDto.IdentifiedHiTypeHigh = (uint)settingsViewer.SelectService<SettingViewer_4_0>().IdentifiedHiTypeHigh.Value;
                    hearingInstrumentTypeIdentifierDto.IdentifiedHiTypeLow = (uint)settingsViewer.SelectService<SettingViewer_4_0>().IdentifiedHiTypeLow.Value;
                    break;
                case 5 when serviceVersion.Minor == 1:
                    hearingInstrumentTypeIdentifierDto.ConfiguredReceiverSize = (uint)((Step)settingsViewer.SelectService<SettingViewer_5_1>().ConfiguredReceiverSize.Value).ID;
                    hearingInstrumentTypeIdentifierDto.IdentifiedCompanyCode = (uint)settingsViewer.SelectService<SettingViewer_5_1>().IdentifiedCompanyCode.Value;
                    hearingInstrumentTypeIdentifierDto.IdentifiedHiTypeHigh = (uint)settingsViewer.SelectService<SettingViewer_5_1>().IdentifiedHiTypeHigh.Value;
                    hearingInstrumentTypeIdentifierDto.IdentifiedHiTypeLow = (uint)settingsViewer.SelectService<SettingViewer_5_1>().IdentifiedHiTypeLow.Value;
                    break;
                default:
                    hearingInstrumentTypeIdentifierDto.ConfiguredReceiverSize = (uint)((Step)settingsViewer.SelectService<SettingViewer_5_2>().ConfiguredReceiverSize.Value).ID;
                    hearingInstrumentTypeIdentifierDto.IdentifiedCompanyCode = (uint)settingsViewer.SelectService<SettingViewer_5_2>().IdentifiedCompanyCode.Value;
                    hearingInstrumentTypeIdentifierDto.IdentifiedHiTypeHigh = (uint)settingsViewer.SelectService<SettingViewer_5_2>().IdentifiedHiTypeHigh.Value;
                    hearingInstrumentTypeIdentifierDto.IdentifiedHiTypeLow = (uint)settingsViewer.SelectService<SettingViewer_5_2>().IdentifiedHiTypeLow.Value;
                    break;
            }
        }
    }
}
