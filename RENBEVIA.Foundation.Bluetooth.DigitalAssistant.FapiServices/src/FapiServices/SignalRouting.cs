/*
 * Queues read and write requests for the signal routing service on a product and copies the
 * answers into digital assistant models. Each method picks the per-version request or viewer
 * layout from the contract the product reports. Each method first looks for the signal routing
 * contract among the given contracts; when it is absent, it logs a message and does nothing else.
 * The two request methods queue Get calls on a request generator, and the matching result methods
 * read the same settings back through a settings viewer under the same version mapping.
 * AddActorSettingsRequest queues Set calls for configured gain offsets instead, and no state is
 * kept between calls.
 */
using Component.DigitalAssistant.Models;
using FapiAccessLayer;
using ProductFapiService = FapiAccessLayer.ProductFapiService;
using FapiAccessLayer.Abstractions;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Logger;

#nullable enable

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.FapiServices;

/// <summary>
/// Stateless. Every method repeats the same availability check and version switch, so a new service
/// version has to be added as a case in all five methods to keep the queued requests and the result
/// reads on the same layout.
/// </summary>
internal class SignalRouting : ISignalRouting
{
    /// <summary>
    /// Queues the reads needed to fill DigitalAssistantContextInformationDto: the SBSS enable flag,
    /// the active streamed source and the three gain offsets. The 9.2 layout also adds the last
    /// streaming source and the time since streaming.
    /// </summary>
    public void AddContextInformationRequest(IEnumerable<IFapiContract> contracts,
        IFapiRequestGenerator fapiRequestGenerator)
    {
        // Materializes the sequence once because it is enumerated twice, by All and then by
        // Single. An array passed in is used as is, without copying.
        var enumerable = contracts as IFapiContract[] ?? contracts.ToArray();
        // Also true for an empty contract list, so no contracts at all means the service counts as
        // unavailable and only the log message is written.
        if (enumerable.All(x => x.Id != (long)ProductFapiService.SignalRouting.Service.Id))
        {
            // The method returns normally after logging, with nothing queued on the generator.
            Log.Message(ProductFapiService.SignalRouting.Service.Name + " not available.");
        }
        else
        {
            // Single throws if more than one contract carries the signal routing id; the check
            // above already guarantees there is at least one.
            var fapiService = enumerable.Single(x => x.Id == (long)ProductFapiService.SignalRouting.Service.Id);
            // Dispatch is by major version, with a guard on the minor version. A major that
            // matches but fails its guard falls through to default. Version 4.3 or 9.0 therefore
            // skips every case and is handled with the 9.2 layout, as is a newer version such as
            // 10.0.
            switch (fapiService.Version.Major)
            {
                // Versions 4.1 and 4.2 queue nothing. AddContextInformationResult likewise leaves
                // the DTO untouched for them.
                case 4 when fapiService.Version.Minor is 1 or 2:
                    break;
                case 8 when fapiService.Version.Minor == 0:
                    // Each chained call adds one read request and returns the selector, so the
                    // next read can be appended to the same service.
                    fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_8_0>()
                        .GetSbssEnable()
                        .GetSignalRoutingSbssActiveStreamedSource()
                        .GetSbssGainOffsetAudio()
                        .GetSbssGainOffsetTelephone()
                        .GetSbssGainOffsetTv();
                    break;
                case 8 when fapiService.Version.Minor == 1:
                    fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_8_1>()
                        .GetSbssEnable()
                        .GetSignalRoutingSbssActiveStreamedSource()
                        .GetSbssGainOffsetAudio()
                        .GetSbssGainOffsetTelephone()
                        .GetSbssGainOffsetTv();
                    break;
                case 9 when fapiService.Version.Minor == 1:
                    fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_9_1>()
                        .GetSbssEnable()
                        .GetSignalRoutingSbssActiveStreamedSource()
                        .GetSbssGainOffsetAudio()
                        .GetSbssGainOffsetTelephone()
                        .GetSbssGainOffsetTv();
                    break;
                default:
                    // The fallback layout is the only one that also asks for the last streaming
                    // source and the time since streaming. AddContextInformationResult reads these
                    // only in its default branch.
                    fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_9_2>()
                        .GetSbssEnable()
                        .GetSignalRoutingSbssActiveStreamedSource()
                        .GetSbssGainOffsetAudio()
                        .GetSbssGainOffsetTelephone()
                        .GetSbssGainOffsetTv()
                        .GetSbssLastStreamingSource()
                        .GetSbssTimeSinceStreaming();
                    break;
            }
        }
    }

    /// <summary>
    /// Fills the context DTO from values read through the settings viewer, using the same version
    /// choice as AddContextInformationRequest. Fields that a branch does not read keep whatever
    /// value the caller already put in the DTO.
    /// </summary>
    public void AddContextInformationResult(IEnumerable<IFapiContract> contracts, IFapiSettingViewer settingsViewer,
        DigitalAssistantContextInformationDto digitalAssistantContext)
    {
        var enumerable = contracts as IFapiContract[] ?? contracts.ToArray();
        if (enumerable.All(x => x.Id != (long)ProductFapiService.SignalRouting.Service.Id))
        {
            Log.Message(ProductFapiService.SignalRouting.Service.Name + " not available.");
        }
        else
        {
            var fapiService = enumerable.Single(x => x.Id == (long)ProductFapiService.SignalRouting.Service.Id);
            // Uses the same version mapping as AddContextInformationRequest, including the
            // fallback to the 9.2 viewer for any unlisted version.
            switch (fapiService.Version.Major)
            {
                case 4 when fapiService.Version.Minor is 1 or 2:
                    break;
                case 8 when fapiService.Version.Minor == 0:
                    // Value is cast to BoolStep and then converted; a value of any other type
                    // would throw InvalidCastException here.
                    digitalAssistantContext.SbssEnable =
                        ((BoolStep)settingsViewer
                            .SelectService<ProductFapiService.SignalRouting.SettingViewer_8_0>()
                            .SbssEnable.Value).ToBool();
                    // The enum is built from the numeric ID of the Step value. An ID with no named
                    // ActiveStreamedSource member still converts and is stored as an unnamed enum
                    // value.
                    digitalAssistantContext.SignalRoutingSbssActiveStreamedSource = (ActiveStreamedSource)((Step)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_8_0>()
                        .SignalRoutingSbssActiveStreamedSource.Value).ID;
                    // Gain offsets are copied as raw elements without conversion, the same raw
                    // form in which AddActorSettingsRequest writes them.
                    digitalAssistantContext.SbssGainOffsetAudio = settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_8_0>()
                        .SbssGainOffsetAudio.GetRawElements();
                    digitalAssistantContext.SbssGainOffsetTelephone = settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_8_0>()
                        .SbssGainOffsetTelephone.GetRawElements();
                    digitalAssistantContext.SbssGainOffsetTv = settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_8_0>()
                        .SbssGainOffsetTv.GetRawElements();
                    break;
                case 8 when fapiService.Version.Minor == 1:
                    digitalAssistantContext.SbssEnable = ((BoolStep)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_8_1>()
                        .SbssEnable.Value).ToBool();
                    digitalAssistantContext.SignalRoutingSbssActiveStreamedSource = (ActiveStreamedSource)((Step)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_8_1>()
                        .SignalRoutingSbssActiveStreamedSource.Value).ID;
                    digitalAssistantContext.SbssGainOffsetAudio = settingsViewer.SelectService<ProductFapiService.SignalRouting.SettingViewer_8_1>()
                        .SbssGainOffsetAudio.GetRawElements();
                    digitalAssistantContext.SbssGainOffsetTelephone = settingsViewer.SelectService<ProductFapiService.SignalRouting.SettingViewer_8_1>()
                        .SbssGainOffsetTelephone.GetRawElements();
                    digitalAssistantContext.SbssGainOffsetTv =
                        settingsViewer.SelectService<ProductFapiService.SignalRouting.SettingViewer_8_1>()
                            .SbssGainOffsetTv.GetRawElements();
                    break;
                case 9 when fapiService.Version.Minor == 1:
                    digitalAssistantContext.SbssEnable = ((BoolStep)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_1>()
                        .SbssEnable.Value).ToBool();
                    digitalAssistantContext.SignalRoutingSbssActiveStreamedSource = (ActiveStreamedSource)((Step)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_1>()
                        .SignalRoutingSbssActiveStreamedSource.Value).ID;
                    digitalAssistantContext.SbssGainOffsetAudio = settingsViewer.SelectService<ProductFapiService.SignalRouting.SettingViewer_9_1>()
                        .SbssGainOffsetAudio.GetRawElements();
                    digitalAssistantContext.SbssGainOffsetTelephone = settingsViewer.SelectService<ProductFapiService.SignalRouting.SettingViewer_9_1>()
                        .SbssGainOffsetTelephone.GetRawElements();
                    digitalAssistantContext.SbssGainOffsetTv =
                        settingsViewer.SelectService<ProductFapiService.SignalRouting.SettingViewer_9_1>()
                            .SbssGainOffsetTv.GetRawElements();
                    break;
                default:
                    digitalAssistantContext.SbssEnable = ((BoolStep)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_2>()
                        .SbssEnable.Value).ToBool();
                    digitalAssistantContext.SignalRoutingSbssActiveStreamedSource = (ActiveStreamedSource)((Step)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_2>()
                        .SignalRoutingSbssActiveStreamedSource.Value).ID;
                    digitalAssistantContext.SbssGainOffsetAudio = settingsViewer.SelectService<ProductFapiService.SignalRouting.SettingViewer_9_2>()
                        .SbssGainOffsetAudio.GetRawElements();
                    digitalAssistantContext.SbssGainOffsetTelephone = settingsViewer.SelectService<ProductFapiService.SignalRouting.SettingViewer_9_2>()
                        .SbssGainOffsetTelephone.GetRawElements();
                    digitalAssistantContext.SbssGainOffsetTv =
                        settingsViewer.SelectService<ProductFapiService.SignalRouting.SettingViewer_9_2>()
                            .SbssGainOffsetTv.GetRawElements();
                    // Only the 9.2 layout exposes the last streaming source and the time since
                    // streaming. For 8.0, 8.1 and 9.1 these DTO fields are not assigned.
                    digitalAssistantContext.SbssLastStreamingSource = (ActiveStreamedSource)((Step)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_2>()
                        .SbssLastStreamingSource.Value).ID;
                    // The time since streaming is cast to int here, while GetStreamingStatusResult
                    // casts the same setting to uint.
                    digitalAssistantContext.SbssTimeSinceStreaming = (int)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_2>()
                        .SbssTimeSinceStreaming.Value;
                    break;
            }
        }
    }

    /// <summary>
    /// Queues the smaller read set behind GetStreamingStatusResult: the enable flag and the active
    /// source, plus the last source and elapsed time for the 9.2 layout.
    /// </summary>
    public void AddStreamingStatusRequest(IEnumerable<IFapiContract> contracts, IFapiRequestGenerator fapiRequestGenerator)
    {
        var enumerable = contracts as IFapiContract[] ?? contracts.ToArray();
        if (enumerable.All(x => x.Id != (long)ProductFapiService.SignalRouting.Service.Id))
        {
            Log.Message(ProductFapiService.SignalRouting.Service.Name + " not available.");
        }
        else
        {
            // Like the other methods, this throws if two contracts share the signal routing id.
            var fapiService = enumerable.Single(x => x.Id == (long)ProductFapiService.SignalRouting.Service.Id);
            switch (fapiService.Version.Major)
            {
                case 4 when fapiService.Version.Minor is 1 or 2:
                    break;
                case 8 when fapiService.Version.Minor == 0:
                    fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_8_0>()
                        .GetSbssEnable()
                        .GetSignalRoutingSbssActiveStreamedSource();
                    break;
                case 8 when fapiService.Version.Minor == 1:
                    fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_8_1>()
                        .GetSbssEnable()
                        .GetSignalRoutingSbssActiveStreamedSource();
                    break;
                case 9 when fapiService.Version.Minor == 1:
                    fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_9_1>()
                        .GetSbssEnable()
                        .GetSignalRoutingSbssActiveStreamedSource();
                    break;
                default:
                    // Only this branch queues the last source and time reads that the default
                    // branch of GetStreamingStatusResult later reads.
                    fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_9_2>()
                        .GetSbssEnable()
                        .GetSignalRoutingSbssActiveStreamedSource()
                        .GetSbssLastStreamingSource()
                        .GetSbssTimeSinceStreaming();
                    break;
            }
        }
    }

    /// <summary>
    /// Always returns a new StreamingStatus, never null. When nothing can be read, the result is
    /// filled only with the defaults set below.
    /// </summary>
    public StreamingStatus GetStreamingStatusResult(IEnumerable<IFapiContract> contracts,
        IFapiSettingViewer settingsViewer)
    {
        var enumerable = contracts as IFapiContract[] ?? contracts.ToArray();
        // The defaults describe a disabled feature with no current or last source and the largest
        // possible elapsed time. They are returned unchanged when the service is missing or is
        // version 4.1 or 4.2.
        var digitalAssistantStreamingStatus = new StreamingStatus
        {
            IsSbssEnabled = false,
            StreamingSource = ActiveStreamedSource.None,
            LastStreamingSource = ActiveStreamedSource.None,
            TimeSinceLastStreaming = uint.MaxValue
        };
        if (enumerable.All(x => x.Id != (long)ProductFapiService.SignalRouting.Service.Id))
        {
            Log.Message(ProductFapiService.SignalRouting.Service.Name + " not available.");
        }
        else
        {
            var fapiService = enumerable.Single(x => x.Id == (long)ProductFapiService.SignalRouting.Service.Id);
            switch (fapiService.Version.Major)
            {
                case 4 when fapiService.Version.Minor is 1 or 2:
                    break;
                // For 8.0, 8.1 and 9.1 only the enable flag and the current source are read.
                // LastStreamingSource stays None and TimeSinceLastStreaming stays uint.MaxValue.
                case 8 when fapiService.Version.Minor == 0:
                    digitalAssistantStreamingStatus.IsSbssEnabled = ((BoolStep)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_8_0>()
                        .SbssEnable.Value).ToBool();
                    digitalAssistantStreamingStatus.StreamingSource = (ActiveStreamedSource)((Step)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_8_0>()
                        .SignalRoutingSbssActiveStreamedSource.Value).ID;
                    break;
                case 8 when fapiService.Version.Minor == 1:
                    digitalAssistantStreamingStatus.IsSbssEnabled = ((BoolStep)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_8_1>()
                        .SbssEnable.Value).ToBool();
                    digitalAssistantStreamingStatus.StreamingSource = (ActiveStreamedSource)((Step)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_8_1>()
                        .SignalRoutingSbssActiveStreamedSource.Value).ID;
                    break;
                case 9 when fapiService.Version.Minor == 1:
                    digitalAssistantStreamingStatus.IsSbssEnabled = ((BoolStep)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_1>()
                        .SbssEnable.Value).ToBool();
                    digitalAssistantStreamingStatus.StreamingSource = (ActiveStreamedSource)((Step)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_1>()
                        .SignalRoutingSbssActiveStreamedSource.Value).ID;
                    break;
                default:
                    digitalAssistantStreamingStatus.IsSbssEnabled = ((BoolStep)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_2>()
                        .SbssEnable.Value).ToBool();
                    digitalAssistantStreamingStatus.StreamingSource = (ActiveStreamedSource)((Step)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_2>()
                        .SignalRoutingSbssActiveStreamedSource.Value).ID;
                    digitalAssistantStreamingStatus.LastStreamingSource = (ActiveStreamedSource)((Step)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_2>()
                        .SbssLastStreamingSource.Value).ID;
                    // Value is cast to uint, so a reported 120 becomes a TimeSinceLastStreaming of
                    // 120 and replaces the uint.MaxValue default.
                    digitalAssistantStreamingStatus.TimeSinceLastStreaming = (uint)settingsViewer
                        .SelectService<ProductFapiService.SignalRouting.SettingViewer_9_2>()
                        .SbssTimeSinceStreaming.Value;
                    break;
            }
        }

        // When a branch read only some fields, the rest keep their defaults; for example, 8.1
        // yields a real enable flag and source together with None and uint.MaxValue.
        return digitalAssistantStreamingStatus;
    }

    /// <summary>
    /// Queues write requests for the SBSS gain offsets taken from the actor settings; nothing is
    /// read back here.
    /// </summary>
    public void AddActorSettingsRequest(ActorSettings? actorSettings, IEnumerable<IFapiContract> contracts,
        IFapiRequestGenerator fapiRequestGenerator)
    {
        // Returns before looking at the contracts when there are no actor settings or no Sbss
        // section. In that case no availability log message is written either.
        if(actorSettings?.Sbss == null)
        {
            // Sbss settings is not configured
            return;
        }
        var enumerable = contracts as IFapiContract[] ?? contracts.ToArray();
        if (enumerable.All(x => x.Id != (long)ProductFapiService.SignalRouting.Service.Id))
        {
            Log.Message(ProductFapiService.SignalRouting.Service.Name + " not available.");
            return;
        }

        var fapiService = enumerable.Single(x => x.Id == (long)ProductFapiService.SignalRouting.Service.Id);
        // Each list is null when its category or its GainOffsets is absent. Only non-null lists
        // produce a set request, so settings with just an Audio section queue only
        // SetRawSbssGainOffsetAudio.
        var sbssGainOffsetList = actorSettings.Sbss?.Audio?.GainOffsets;
        var telephoneGainOffsetList = actorSettings.Sbss?.Telephone?.GainOffsets;
        var tvGainOffsetList = actorSettings.Sbss?.TV?.GainOffsets;
        switch (fapiService.Version.Major)
        {
            // Versions 4.1 and 4.2 queue no writes, even when gain offsets are configured.
            case 4 when fapiService.Version.Minor is 1 or 2:
                break;
            case 8 when fapiService.Version.Minor == 0:
            {
                // The selector is fetched once and reused, so every configured category is added
                // to the same service selection.
                var communicationFapiService = fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_8_0>();
                if (sbssGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetAudio(sbssGainOffsetList);
                }
                if (telephoneGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetTelephone(telephoneGainOffsetList);
                }
                if (tvGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetTv(tvGainOffsetList);
                }
                break;
            }
            case 8 when fapiService.Version.Minor == 1:
            {
                var communicationFapiService = fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_8_1>();
                if (sbssGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetAudio(sbssGainOffsetList);
                }
                if (telephoneGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetTelephone(telephoneGainOffsetList);
                }
                if (tvGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetTv(tvGainOffsetList);
                }
                break;
            }
            case 9 when fapiService.Version.Minor == 1:
            {
                var communicationFapiService = fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_9_1>();
                if (sbssGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetAudio(sbssGainOffsetList);
                }
                if (telephoneGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetTelephone(telephoneGainOffsetList);
                }
                if (tvGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetTv(tvGainOffsetList);
                }
                break;
            }
            // Any version not matched above, such as 9.0 or 4.3, writes through the 9.2 layout
            // using the same three set calls as the other branches.
            default:
            {
                var communicationFapiService = fapiRequestGenerator.SelectService<ProductFapiService.SignalRouting.Communication_9_2>();
                if (sbssGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetAudio(sbssGainOffsetList);
                }
                if (telephoneGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetTelephone(telephoneGainOffsetList);
                }
                if (tvGainOffsetList != null)
                {
                    communicationFapiService.SetRawSbssGainOffsetTv(tvGainOffsetList);
                }
                break;
            }
        }
    }
}
