/*
 * Moves the aux mode SBSS and near-end listening enhancement settings between the aux mode FAPI
 * service and the digital assistant's data. Each public method first looks for the aux mode
 * contract among the reported contracts. If it is absent, the method logs a message and returns;
 * otherwise it branches on the contract's major and minor version to pick the matching versioned
 * communication or viewer type. AddContextInformationRequest queues reads of eight settings,
 * AddContextInformationResult copies those eight values into a
 * DigitalAssistantContextInformationDto, and AddActorSettingsRequest queues writes for whichever
 * SBSS values an ActorSettings object supplies. Version 3.0 is recognised but gets no reads or
 * writes, and any version without its own case uses the 6.0 types.
 */
using System.Collections.Generic;
using System;
using Component.DigitalAssistant.Models;
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using FapiProtocol.Core.Contracts;
using System.Linq;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using AuxModeConfiguration = FapiAccessLayer.ProductFapiConfiguration.AuxMode;
using AuxModeService = FapiAccessLayer.ProductFapiService.AuxMode;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices
{
    /// <summary>
    /// Keeps no state; the three methods repeat the same contract check and version switch, so
    /// adding a service version means adding a case with that version's types to each of them.
    /// </summary>
    internal class AuxMode : IAuxMode
    {
        /// <summary>
        /// Queues reads on fapiRequestGenerator for the eight aux mode settings that
        /// AddContextInformationResult copies out of a settings viewer, choosing the communication
        /// type by the same version rule.
        /// </summary>
        public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            // Reuses the sequence when it is already an array and otherwise materialises it once,
            // so All and Single below do not enumerate a lazy sequence twice; a null contracts
            // argument makes ToArray throw ArgumentNullException.
            var tempContracts = contracts as IFapiContract[] ?? contracts.ToArray();
            // All is true for an empty list as well as for one without the aux mode id, so both
            // cases log the service name followed by " not available." and return without queueing
            // anything.
            if (tempContracts.All(x => x.Id != AuxModeService.Service.Id))
            {
                Log.Message(AuxModeService.Service.Name + " not available.");
                return;
            }

            // Single throws InvalidOperationException if two contracts carry the aux mode id. Only
            // Major and Minor of the found version take part in the choice below.
            var tempVersion = tempContracts.Single(x => x.Id == AuxModeService.Service.Id).Version;
            // Each case matches major and minor together through a when guard, so 4.0, 4.1 and 5.0
            // each get their own type; e.g. version 4.2 fails both case 4 guards and falls to
            // default.
            switch (tempVersion.Major)
            {
                // Version 3.0 is accepted but queues no reads, so none of the context fields are
                // requested for it.
                case 3 when tempVersion.Minor == 0:
                    break;
                case 4 when tempVersion.Minor == 0:
                    // Each Get returns the builder for the next one. The chain reads the near-end
                    // listening enhancement availability and user-disable flags, then an enable
                    // flag and an attenuation value for audio, telephone and TV streaming, in that
                    // order.
                    fapiRequestGenerator.SelectService<AuxModeService.Communication_4_0>()
                        .GetNearEndListeningEnhancementAvailable()
                        .GetNearEndListeningEnhancementUserDisable()
                        .GetSbssMicAttenuationForAudioStreamingEnable()
                        .GetSbssMicAttenuationForAudioStreaming()
                        .GetSbssMicAttenuationForTelephoneStreamingEnable()
                        .GetSbssMicAttenuationForTelephoneStreaming()
                        .GetSbssMicAttenuationForTvStreamingEnable()
                        .GetSbssMicAttenuationForTvStreaming();
                    break;
                case 4 when tempVersion.Minor == 1:
                    fapiRequestGenerator.SelectService<AuxModeService.Communication_4_1>()
                        .GetNearEndListeningEnhancementAvailable()
                        .GetNearEndListeningEnhancementUserDisable()
                        .GetSbssMicAttenuationForAudioStreamingEnable()
                        .GetSbssMicAttenuationForAudioStreaming()
                        .GetSbssMicAttenuationForTelephoneStreamingEnable()
                        .GetSbssMicAttenuationForTelephoneStreaming()
                        .GetSbssMicAttenuationForTvStreamingEnable()
                        .GetSbssMicAttenuationForTvStreaming();
                    break;
                case 5 when tempVersion.Minor == 0:
                    fapiRequestGenerator.SelectService<AuxModeService.Communication_5_0>()
                        .GetNearEndListeningEnhancementAvailable()
                        .GetNearEndListeningEnhancementUserDisable()
                        .GetSbssMicAttenuationForAudioStreamingEnable()
                        .GetSbssMicAttenuationForAudioStreaming()
                        .GetSbssMicAttenuationForTelephoneStreamingEnable()
                        .GetSbssMicAttenuationForTelephoneStreaming()
                        .GetSbssMicAttenuationForTvStreamingEnable()
                        .GetSbssMicAttenuationForTvStreaming();
                    break;
                // Default covers every version not matched above, including any below 3.0, any 3.x
                // other than 3.0 and any above 5.0; e.g. 2.0, 3.1, 5.1 and 7.3 all use the 6.0
                // communication type.
                default:
                    fapiRequestGenerator.SelectService<AuxModeService.Communication_6_0>()
                        .GetNearEndListeningEnhancementAvailable()
                        .GetNearEndListeningEnhancementUserDisable()
                        .GetSbssMicAttenuationForAudioStreamingEnable()
                        .GetSbssMicAttenuationForAudioStreaming()
                        .GetSbssMicAttenuationForTelephoneStreamingEnable()
                        .GetSbssMicAttenuationForTelephoneStreaming()
                        .GetSbssMicAttenuationForTvStreamingEnable()
                        .GetSbssMicAttenuationForTvStreaming();
                    break;
            }
        }

        /// <summary>
        /// Copies the values read through settingsViewer into digitalAssistantContext. It mirrors
        /// the contract check and version choice of AddContextInformationRequest, so the viewer
        /// type matches the communication type whose reads were queued. Fields are only assigned,
        /// never cleared, so for version 3.0 or a missing service the DTO keeps the values it
        /// already had.
        /// </summary>
        public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer, DigitalAssistantContextInformationDto digitalAssistantContext)
        {
            var tempContracts = contracts as IFapiContract[] ?? contracts.ToArray();
            if (tempContracts.All(x => x.Id != AuxModeService.Service.Id))
            {
                Log.Message(AuxModeService.Service.Name + " not available.");
                return;
            }
            
            // The version is chosen exactly as in the request method, so a version that fell to
            // default there also reads through the 6.0 viewer here.
            var tempVersion = tempContracts.Single(x => x.Id == AuxModeService.Service.Id).Version;
            switch (tempVersion.Major)
            {
                // Nothing was requested for 3.0, so nothing is read and the DTO is left untouched.
                case 3 when tempVersion.Minor == 0:
                    break;
                case 4 when tempVersion.Minor == 0:
                    var tempViewer_4_0 = settingsViewer.SelectService<AuxModeService.SettingViewer_4_0>();
                    // Boolean settings arrive as BoolStep and become bool through ToBool; the cast
                    // assumes the viewer holds a BoolStep for this setting.
                    digitalAssistantContext.NearEndListeningEnhancementAvailable = ((BoolStep)tempViewer_4_0.NearEndListeningEnhancementAvailable.Value).ToBool();
                    // The user-disable setting is compared with the Disabled step instead of
                    // converted. The DTO flag is true only when the value equals Disabled, so
                    // Enabled or any other step gives false. AddActorSettingsRequest maps true
                    // back to Disabled, which keeps the meaning of true the same in both
                    // directions.
                    digitalAssistantContext.NearEndListeningEnhancementUserDisable = tempViewer_4_0.NearEndListeningEnhancementUserDisable.Value == AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_4_0.Disabled;
                    digitalAssistantContext.SbssMicAttenuationForAudioStreamingEnable = ((BoolStep)tempViewer_4_0.SbssMicAttenuationForAudioStreamingEnable.Value).ToBool();
                    // Attenuation levels are passed on as the ID of the Step rather than the step
                    // itself. AddActorSettingsRequest goes the other way by casting a
                    // MicAttenuation value to the versioned attenuation step type.
                    digitalAssistantContext.SbssMicAttenuationForAudioStreaming = ((Step)tempViewer_4_0.SbssMicAttenuationForAudioStreaming.Value).ID;
                    digitalAssistantContext.SbssMicAttenuationForTvStreamingEnable = ((BoolStep)tempViewer_4_0.SbssMicAttenuationForTvStreamingEnable.Value).ToBool();
                    digitalAssistantContext.SbssMicAttenuationForTvStreaming = ((Step)tempViewer_4_0.SbssMicAttenuationForTvStreaming.Value).ID;
                    digitalAssistantContext.SbssMicAttenuationForTelephoneStreamingEnable = ((BoolStep)tempViewer_4_0.SbssMicAttenuationForTelephoneStreamingEnable.Value).ToBool();
                    digitalAssistantContext.SbssMicAttenuationForTelephoneStreaming = ((Step)tempViewer_4_0.SbssMicAttenuationForTelephoneStreaming.Value).ID;
                    break;
                // 4.1 repeats the 4.0 mapping with the 4.1 viewer. The step types of different
                // versions are separate, so each comparison has to use the Disabled of its own
                // version.
                case 4 when tempVersion.Minor == 1:
                    var tempViewer_4_1 = settingsViewer.SelectService<AuxModeService.SettingViewer_4_1>();
                    digitalAssistantContext.NearEndListeningEnhancementAvailable = ((BoolStep)tempViewer_4_1.NearEndListeningEnhancementAvailable.Value).ToBool();
                    digitalAssistantContext.NearEndListeningEnhancementUserDisable = tempViewer_4_1.NearEndListeningEnhancementUserDisable.Value == AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_4_1.Disabled;
                    digitalAssistantContext.SbssMicAttenuationForAudioStreamingEnable = ((BoolStep)tempViewer_4_1.SbssMicAttenuationForAudioStreamingEnable.Value).ToBool();
                    digitalAssistantContext.SbssMicAttenuationForAudioStreaming = ((Step)tempViewer_4_1.SbssMicAttenuationForAudioStreaming.Value).ID;
                    digitalAssistantContext.SbssMicAttenuationForTvStreamingEnable = ((BoolStep)tempViewer_4_1.SbssMicAttenuationForTvStreamingEnable.Value).ToBool();
                    digitalAssistantContext.SbssMicAttenuationForTvStreaming = ((Step)tempViewer_4_1.SbssMicAttenuationForTvStreaming.Value).ID;
                    digitalAssistantContext.SbssMicAttenuationForTelephoneStreamingEnable = ((BoolStep)tempViewer_4_1.SbssMicAttenuationForTelephoneStreamingEnable.Value).ToBool();
                    digitalAssistantContext.SbssMicAttenuationForTelephoneStreaming = ((Step)tempViewer_4_1.SbssMicAttenuationForTelephoneStreaming.Value).ID;
                    break;
                case 5 when tempVersion.Minor == 0:
                    var tempViewer_5_0 = settingsViewer.SelectService<AuxModeService.SettingViewer_5_0>();
                    digitalAssistantContext.NearEndListeningEnhancementAvailable = ((BoolStep)tempViewer_5_0.NearEndListeningEnhancementAvailable.Value).ToBool();
                    digitalAssistantContext.NearEndListeningEnhancementUserDisable = tempViewer_5_0.NearEndListeningEnhancementUserDisable.Value == AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_5_0.Disabled;
                    digitalAssistantContext.SbssMicAttenuationForAudioStreamingEnable = ((BoolStep)tempViewer_5_0.SbssMicAttenuationForAudioStreamingEnable.Value).ToBool();
                    digitalAssistantContext.SbssMicAttenuationForAudioStreaming = ((Step)tempViewer_5_0.SbssMicAttenuationForAudioStreaming.Value).ID;
                    digitalAssistantContext.SbssMicAttenuationForTvStreamingEnable = ((BoolStep)tempViewer_5_0.SbssMicAttenuationForTvStreamingEnable.Value).ToBool();
                    digitalAssistantContext.SbssMicAttenuationForTvStreaming = ((Step)tempViewer_5_0.SbssMicAttenuationForTvStreaming.Value).ID;
                    digitalAssistantContext.SbssMicAttenuationForTelephoneStreamingEnable = ((BoolStep)tempViewer_5_0.SbssMicAttenuationForTelephoneStreamingEnable.Value).ToBool();
                    digitalAssistantContext.SbssMicAttenuationForTelephoneStreaming = ((Step)tempViewer_5_0.SbssMicAttenuationForTelephoneStreaming.Value).ID;
                    break;
                // Versions not matched above read through the 6.0 viewer, mirroring the default of
                // the request method.
                default:
                    var tempViewer_6_0 = settingsViewer.SelectService<AuxModeService.SettingViewer_6_0>();
                    digitalAssistantContext.NearEndListeningEnhancementAvailable = ((BoolStep)tempViewer_6_0.NearEndListeningEnhancementAvailable.Value).ToBool();
                    digitalAssistantContext.NearEndListeningEnhancementUserDisable = tempViewer_6_0.NearEndListeningEnhancementUserDisable.Value == AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_6_0.Disabled;
                    digitalAssistantContext.SbssMicAttenuationForAudioStreamingEnable = ((BoolStep)tempViewer_6_0.SbssMicAttenuationForAudioStreamingEnable.Value).ToBool();
                    digitalAssistantContext.SbssMicAttenuationForAudioStreaming = ((Step)tempViewer_6_0.SbssMicAttenuationForAudioStreaming.Value).ID;
                    digitalAssistantContext.SbssMicAttenuationForTvStreamingEnable = ((BoolStep)tempViewer_6_0.SbssMicAttenuationForTvStreamingEnable.Value).ToBool();
                    digitalAssistantContext.SbssMicAttenuationForTvStreaming = ((Step)tempViewer_6_0.SbssMicAttenuationForTvStreaming.Value).ID;
                    digitalAssistantContext.SbssMicAttenuationForTelephoneStreamingEnable = ((BoolStep)tempViewer_6_0.SbssMicAttenuationForTelephoneStreamingEnable.Value).ToBool();
                    digitalAssistantContext.SbssMicAttenuationForTelephoneStreaming = ((Step)tempViewer_6_0.SbssMicAttenuationForTelephoneStreaming.Value).ID;
                    break;
            }
        }

        /// <summary>
        /// Queues writes for the SBSS settings present in actorSettings. Each value is optional: a
        /// null value leaves that setting out of the request, so a caller can change a single
        /// stream's attenuation alone. This method queues no reads and fills no DTO.
        /// </summary>
        public void AddActorSettingsRequest(ActorSettings actorSettings, IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
        {
            // A null actorSettings or a null Sbss returns before the contract check, so nothing is
            // logged in that case.
            if (actorSettings?.Sbss == null)
            {
                return;
            }

            var tempContracts = contracts as IFapiContract[] ?? contracts.ToArray();
            if (tempContracts.All(x => x.Id != AuxModeService.Service.Id))
            {
                Log.Message(AuxModeService.Service.Name + " not available.");
                return;
            }

            var tempVersion = tempContracts.Single(x => x.Id == AuxModeService.Service.Id).Version;
            // tempSbss is non-null from here on. The Audio, Telephone and TV parts can each be
            // null, and the ?. chains then skip that stream's enable and attenuation writes.
            var tempSbss = actorSettings.Sbss;
            // The version choice matches the other two methods: 3.0 queues nothing, 4.0, 4.1 and
            // 5.0 use their own types, and every other version uses 6.0.
            switch (tempVersion.Major)
            {
                case 3 when tempVersion.Minor == 0:
                    break;
                case 4 when tempVersion.Minor == 0:
                    // The communication object is selected once, and every Set call for this
                    // version goes through it. It is selected even when none of the values below
                    // is present.
                    var tempCommunication_4_0 = fapiRequestGenerator.SelectService<AuxModeService.Communication_4_0>();
                    // The bool maps onto the step names in inverted sense: true selects Disabled
                    // and false selects Enabled, matching how the result method turns Disabled
                    // back into true.
                    if (tempSbss?.NearEndListeningEnhancementUserDisable != null)
                    {
                        tempCommunication_4_0.SetNearEndListeningEnhancementUserDisable(
                            tempSbss.NearEndListeningEnhancementUserDisable.Value
                                ? AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_4_0.Disabled
                                : AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_4_0.Enabled);
                    }
                    // Enable flags of every stream are cast to OnOffLowercaseStep, one type shared
                    // by all versions. The attenuation values below are cast to a step type of
                    // their own version.
                    if (tempSbss?.Audio?.MicAttenuationEnable != null)
                    {
                        tempCommunication_4_0.SetSbssMicAttenuationForAudioStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.Audio.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.Audio?.MicAttenuation != null)
                    {
                        // The attenuation value is cast to the 4.0 audio step type. No range check
                        // happens in this method, so which values are valid depends on that type
                        // and on the caller.
                        tempCommunication_4_0.SetSbssMicAttenuationForAudioStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForAudioStreamingStep_4_0)tempSbss.Audio.MicAttenuation.Value);
                    }

                    // Telephone and TV follow the audio pattern: enable and attenuation are
                    // written independently, so either can be sent without the other.
                    if (tempSbss?.Telephone?.MicAttenuationEnable != null)
                    {
                        tempCommunication_4_0.SetSbssMicAttenuationForTelephoneStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.Telephone.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.Telephone?.MicAttenuation != null)
                    {
                        tempCommunication_4_0.SetSbssMicAttenuationForTelephoneStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForTelephoneStreamingStep_4_0)tempSbss.Telephone.MicAttenuation.Value);
                    }

                    if (tempSbss?.TV?.MicAttenuationEnable != null)
                    {
                        tempCommunication_4_0.SetSbssMicAttenuationForTvStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.TV.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.TV?.MicAttenuation != null)
                    {
                        tempCommunication_4_0.SetSbssMicAttenuationForTvStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForTvStreamingStep_4_0)tempSbss.TV.MicAttenuation.Value);
                    }

                    break;
                // 4.1 repeats the 4.0 writes with the 4.1 communication type and the 4.1
                // user-disable and attenuation step types.
                case 4 when tempVersion.Minor == 1:
                    var tempCommunication_4_1 = fapiRequestGenerator.SelectService<AuxModeService.Communication_4_1>();
                    if (tempSbss?.NearEndListeningEnhancementUserDisable != null)
                    {
                        tempCommunication_4_1.SetNearEndListeningEnhancementUserDisable(
                            tempSbss.NearEndListeningEnhancementUserDisable.Value
                                ? AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_4_1.Disabled
                                : AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_4_1.Enabled);
                    }

                    if (tempSbss?.Audio?.MicAttenuationEnable != null)
                    {
                        tempCommunication_4_1.SetSbssMicAttenuationForAudioStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.Audio.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.Audio?.MicAttenuation != null)
                    {
                        tempCommunication_4_1.SetSbssMicAttenuationForAudioStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForAudioStreamingStep_4_1)tempSbss.Audio.MicAttenuation.Value);
                    }

                    if (tempSbss?.Telephone?.MicAttenuationEnable != null)
                    {
                        tempCommunication_4_1.SetSbssMicAttenuationForTelephoneStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.Telephone.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.Telephone?.MicAttenuation != null)
                    {
                        tempCommunication_4_1.SetSbssMicAttenuationForTelephoneStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForTelephoneStreamingStep_4_1)tempSbss.Telephone.MicAttenuation.Value);
                    }

                    if (tempSbss?.TV?.MicAttenuationEnable != null)
                    {
                        tempCommunication_4_1.SetSbssMicAttenuationForTvStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.TV.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.TV?.MicAttenuation != null)
                    {
                        tempCommunication_4_1.SetSbssMicAttenuationForTvStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForTvStreamingStep_4_1)tempSbss.TV.MicAttenuation.Value);
                    }

                    break;
                // 5.0 repeats the same writes with the 5.0 communication and step types.
                case 5 when tempVersion.Minor == 0:
                    var tempCommunication_5_0 = fapiRequestGenerator.SelectService<AuxModeService.Communication_5_0>();
                    if (tempSbss?.NearEndListeningEnhancementUserDisable != null)
                    {
                        tempCommunication_5_0.SetNearEndListeningEnhancementUserDisable(
                            tempSbss.NearEndListeningEnhancementUserDisable.Value
                                ? AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_5_0.Disabled
                                : AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_5_0.Enabled);
                    }

                    if (tempSbss?.Audio?.MicAttenuationEnable != null)
                    {
                        tempCommunication_5_0.SetSbssMicAttenuationForAudioStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.Audio.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.Audio?.MicAttenuation != null)
                    {
                        tempCommunication_5_0.SetSbssMicAttenuationForAudioStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForAudioStreamingStep_5_0)tempSbss.Audio.MicAttenuation.Value);
                    }

                    if (tempSbss?.Telephone?.MicAttenuationEnable != null)
                    {
                        tempCommunication_5_0.SetSbssMicAttenuationForTelephoneStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.Telephone.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.Telephone?.MicAttenuation != null)
                    {
                        tempCommunication_5_0.SetSbssMicAttenuationForTelephoneStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForTelephoneStreamingStep_5_0)tempSbss.Telephone.MicAttenuation.Value);
                    }

                    if (tempSbss?.TV?.MicAttenuationEnable != null)
                    {
                        tempCommunication_5_0.SetSbssMicAttenuationForTvStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.TV.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.TV?.MicAttenuation != null)
                    {
                        tempCommunication_5_0.SetSbssMicAttenuationForTvStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForTvStreamingStep_5_0)tempSbss.TV.MicAttenuation.Value);
                    }

                    break;
                default:
                    // Any version without its own case writes through the 6.0 communication and
                    // casts to the 6.0 step types, the same fallback the read side uses.
                    var tempCommunication_6_0 = fapiRequestGenerator.SelectService<AuxModeService.Communication_6_0>();
                    if (tempSbss?.NearEndListeningEnhancementUserDisable != null)
                    {
                        tempCommunication_6_0.SetNearEndListeningEnhancementUserDisable(
                            tempSbss.NearEndListeningEnhancementUserDisable.Value
                                ? AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_6_0.Disabled
                                : AuxModeConfiguration.NearEndListeningEnhancementUserDisableStep_6_0.Enabled);
                    }

                    if (tempSbss?.Audio?.MicAttenuationEnable != null)
                    {
                        tempCommunication_6_0.SetSbssMicAttenuationForAudioStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.Audio.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.Audio?.MicAttenuation != null)
                    {
                        tempCommunication_6_0.SetSbssMicAttenuationForAudioStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForAudioStreamingStep_6_0)tempSbss.Audio.MicAttenuation.Value);
                    }

                    if (tempSbss?.Telephone?.MicAttenuationEnable != null)
                    {
                        tempCommunication_6_0.SetSbssMicAttenuationForTelephoneStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.Telephone.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.Telephone?.MicAttenuation != null)
                    {
                        tempCommunication_6_0.SetSbssMicAttenuationForTelephoneStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForTelephoneStreamingStep_6_0)tempSbss.Telephone.MicAttenuation.Value);
                    }

                    if (tempSbss?.TV?.MicAttenuationEnable != null)
                    {
                        tempCommunication_6_0.SetSbssMicAttenuationForTvStreamingEnable(
                            (OnOffLowercaseStep)tempSbss.TV.MicAttenuationEnable.Value);
                    }

                    if (tempSbss?.TV?.MicAttenuation != null)
                    {
                        // The TV attenuation is the last write queued. In every version the Set
                        // calls follow the same order: user disable, then audio, telephone and TV,
                        // each with enable before attenuation.
                        tempCommunication_6_0.SetSbssMicAttenuationForTvStreaming(
                            (AuxModeConfiguration.SbssMicAttenuationForTvStreamingStep_6_0)tempSbss.TV.MicAttenuation.Value);
                    }

                    break;
            }
        }
    }
}
