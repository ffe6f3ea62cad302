/*
 * Builds one read-only FAPI request that reads a fixed set of data-logging parameters, then turns
 * the device's answer into a dictionary keyed by parameter name. GetRequest and
 * AddContextInformationResult both look up the contract whose Id equals Service.Id, and both act
 * only when its version is 16.2. The FapiRequest returned by GetRequest is what
 * AddContextInformationResult expects, since the setting viewer is built from it. For any other
 * version, the first method returns a request with no parameters and the second returns an empty
 * dictionary; in both cases an error is logged.
 */
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using FapiAccessLayer.ProductFapiConfiguration.Datalogging;
using FapiAccessLayer.ProductFapiService.Datalogging;
using FapiProtocol.Core.Contracts;
using Microsoft.Extensions.Logging;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace Component.HaDataProvider.DataLoggingReadout;

/// <summary>
/// Has no state beyond the logger, so one instance can serve any number of request/response pairs.
/// </summary>
public class DataLoggingRequest : IDataLoggingRequest
{
    private readonly ILogger<DataLoggingRequest> _logger;

    public DataLoggingRequest(ILogger<DataLoggingRequest> logger)
    {
        _logger = logger;
    }
    
    /// <summary>
    /// Returns null when the service contract is absent. Otherwise it returns the serialized
    /// request, which holds the data-logging parameters only for version 16.2.
    /// </summary>
    public FapiRequest GetRequest(IEnumerable<IFapiContract> fapiContracts, IFapiRequestGeneratorFactory requestFactory)
    {
        // The request is created in read-only mode before any checks, so the version-mismatch
        // branch can still serialize it.
        var request = requestFactory.Create().AsReadOnlySetting();
        // Check that Service has been implemented
        var fapiContractsArray = fapiContracts as IFapiContract[] ?? fapiContracts.ToArray();
        // All is true for an empty sequence, so passing no contracts at all also takes this branch
        // and yields null.
        if (fapiContractsArray.All(x => x.Id != Service.Id))
        {
            _logger.LogError("{ServiceName} is not available", Service.Name);
            // Callers must handle null here. This is the only path that returns no request object.
            return null;
        }
        
        // Single throws if two contracts share Service.Id. A missing contract has already been
        // ruled out above.
        var fapiContract = fapiContractsArray.Single(x => x.Id == Service.Id);

        // Call AddParametersToRequest() if version matches the intended version
        if (fapiContract.Version.Major == 16 && fapiContract.Version.Minor == 2)
        {
            AddParametersToRequest(request.SelectService<Communication_16_2>());
        }
        else
        {
            // The method does not return here. Execution falls through and serializes the request
            // without any data-logging parameters.
            _logger.LogError("Version {Major}.{Minor} is not supported", fapiContract.Version.Major, fapiContract.Version.Minor);
        }

        // Serializes whatever was selected: the full parameter set for 16.2, otherwise none.
        return request.SerializeFapiCommunicationRequest();
    }

    /// <summary>
    /// Each chained call adds one parameter to the read. Every name here has a matching property
    /// read in AddResultToOutput, so a parameter added or dropped in one list must be mirrored in
    /// the other.
    /// </summary>
    private static void AddParametersToRequest(Communication_16_2 service) => 
        service.GetBsohCellCapacity()
        .GetBsohChargeCurrent()
        .GetBsohChargingCycle()
        .GetBsohFwCycleCount()
        .GetBsohInitialBatteryCycleCount()
        .GetBsohLastCycleCount()
        .GetBsohPmicErrorCount()
        .GetBsohStatusFlags()
        .GetBsohTemperature()
        .GetBsohVoltageAfterCharge()
        .GetBsohVoltageBeforeCharge()
        .GetDataAnalysisUsageLevel()
        .GetDataLoggingEnable()
        .GetDataLoggingReadOutTimestamp()
        .GetDataLoggingResetTimestamp()
        .GetEdcUniqueHiIdentifierHigh()
        .GetEdcUniqueHiIdentifierLow()
        .GetIsLoggedDataModifiedByProgramHandling()
        .GetLTDAdvT60Fit()
        .GetLTDAdvValidRteSlope()
        .GetLTDBatteryOk()
        .GetLTDBlePairingSuccessful()
        .GetLTDBtcAnchorConnectedTime()
        .GetLTDBtcAnchorIdleTime()
        .GetLTDBtcCallStramingTime()
        .GetLTDBtcCallStreamingRequests()
        .GetLTDBtcHaUcCallStreamVolChanges()
        .GetLTDBtcHaUcMediaStreamVolChanges()
        .GetLTDBtcMediaStreamingRequests()
        .GetLTDBtcMediaStreamingTime()
        .GetLTDBtcPairingSuccessful()
        .GetLTDE2eFreqErr()
        .GetLTDFbcActive()
        .GetLTDFbcFrequencyLocation()
        .GetLTDHistBer()
        .GetLTDHistogramNfc()
        .GetLTDHistSnrLevel()
        .GetLTDHistVcChangesExtended()
        .GetLTDHpChanges()
        .GetLTDLevel()
        .GetLTDMiAudioHiLinkActive()
        .GetLTDMiAudioLoLinkActive()
        .GetLTDMicMatching()
        .GetLTDMiDataLinkActive()
        .GetLTDMiLinkDown()
        .GetLTDMiLinkRequestFail()
        .GetLTDMobilityClass()
        .GetLTDNfcRequests()
        .GetLTDOverallTime()
        .GetLTDPmicStuckCount()
        .GetLTDRfLinkIdle()
        .GetLTDRfOff()
        .GetLTDRfReboot()
        .GetLTDScChanges()
        .GetLTDSlkRequests()
        .GetLTDTime()
        .GetLTDTVStreamerCount()
        .GetLTDTVStreamerPairingSuccessful()
        .GetLTDTVStreamerRequestsFailed()
        .GetLTDTVStreamerRequestsSuccessful()
        .GetLTDTVStreamingTime()
        .GetLTDVcChanges()
        .GetLTDWatchdogResets()
        .GetSNDClasses()
        .GetSNDEstimatedSnr()
        .GetSNDLevel()
        .GetSNDMobilityClass()
        .GetSNDRegionBeamConv()
        .GetSNDRegionBeamFrontal()
        .GetSNDRegionBeamLateral()
        .GetSNDRegionBeamLinkStatusLis()
        .GetSNDRegionBeamLinkStatusSca()
        .GetSNDStepCounter()
        .GetSNDWindActivity()
        .GetSTDClasses()
        .GetSTDHp()
        .GetSTDID()
        .GetSTDLatest()
        .GetSTDLatestCalculatedMinute()
        .GetSTDLevels()
        .GetSTDMobilityClass()
        .GetSTDNumber()
        .GetSTDOwnVoice()
        .GetSTDStepCounter()
        .GetSTDWindActivity()
        .GetUniquePatientId();
    
    /// <summary>
    /// Mirrors GetRequest's service and version checks, then fills a name-to-value dictionary from
    /// the response. It never returns null. On a missing service or unsupported version, the
    /// dictionary comes back empty.
    /// </summary>
    public Dictionary<string, object> AddContextInformationResult(IEnumerable<IFapiContract> fapiContracts,
        IFapiSettingViewerFactory viewerFactory, FapiRequest request)
    {
        // Created before the checks so every early exit still returns a usable, empty dictionary.
        var settings = new Dictionary<string, object>();
        
        // Check that Service has been implemented
        var fapiContractsArray = fapiContracts as IFapiContract[] ?? fapiContracts.ToArray();
        // As in GetRequest, an empty contract list counts as "service not available".
        if (fapiContractsArray.All(x => x.Id != Service.Id))
        {
            _logger.LogError("{ServiceName} is not available", Service.Name);
            // Returns the empty dictionary rather than null. Callers can't tell this case from the
            // version mismatch except through the log.
            return settings;
        }
        
        // The viewer is built from the given request, which should be the one GetRequest produced
        // for the same contracts.
        var settingViewer = viewerFactory.Create(request);
        // Throws if more than one contract carries Service.Id, exactly like GetRequest.
        var fapiContract = fapiContractsArray.Single(x => x.Id == Service.Id);
        
        // Call AddResultToOutput() if version matches the intended version
        if (fapiContract.Version.Major == 16 && fapiContract.Version.Minor == 2)
        {
            // The 16.2 viewer must match the 16.2 service used when the request was built, or the
            // properties read below won't line up with the parameters requested.
            AddResultToOutput(settingViewer.SelectService<SettingViewer_16_2>(), settings);
        }
        else
        {
            // Logs only. The dictionary stays empty and is returned as such.
            _logger.LogError("Version {Major}.{Minor} is not supported", fapiContract.Version.Major, fapiContract.Version.Minor);
        }
        
        return settings;
    }
    
    /// <summary>
    /// Fills output in two passes. The first stores each parameter's accessor object under its
    /// property name, and the second replaces each accessor with a plain value.
    /// </summary>
    private static void AddResultToOutput(SettingViewer_16_2 settings, Dictionary<string, object> output)
    {
        // nameof yields only the member name, so the key is "BsohCellCapacity", not
        // "settings.BsohCellCapacity". Dictionary.Add throws if a key is already present, so
        // output must arrive empty, as AddContextInformationResult ensures.
        output.Add(nameof(settings.BsohCellCapacity), settings.BsohCellCapacity);
        output.Add(nameof(settings.BsohChargeCurrent), settings.BsohChargeCurrent);
        output.Add(nameof(settings.BsohChargingCycle), settings.BsohChargingCycle);
        output.Add(nameof(settings.BsohFwCycleCount), settings.BsohFwCycleCount);
        output.Add(nameof(settings.BsohInitialBatteryCycleCount), settings.BsohInitialBatteryCycleCount);
        output.Add(nameof(settings.BsohLastCycleCount), settings.BsohLastCycleCount);
        output.Add(nameof(settings.BsohPmicErrorCount), settings.BsohPmicErrorCount);
        output.Add(nameof(settings.BsohStatusFlags), settings.BsohStatusFlags);
        output.Add(nameof(settings.BsohTemperature), settings.BsohTemperature);
        output.Add(nameof(settings.BsohVoltageAfterCharge), settings.BsohVoltageAfterCharge);
        output.Add(nameof(settings.BsohVoltageBeforeCharge), settings.BsohVoltageBeforeCharge);
        output.Add(nameof(settings.DataAnalysisUsageLevel), settings.DataAnalysisUsageLevel);
        output.Add(nameof(settings.DataLoggingEnable), settings.DataLoggingEnable);
        output.Add(nameof(settings.DataLoggingReadOutTimestamp), settings.DataLoggingReadOutTimestamp);
        output.Add(nameof(settings.DataLoggingResetTimestamp), settings.DataLoggingResetTimestamp);
        output.Add(nameof(settings.EdcUniqueHiIdentifierHigh), settings.EdcUniqueHiIdentifierHigh);
        output.Add(nameof(settings.EdcUniqueHiIdentifierLow), settings.EdcUniqueHiIdentifierLow);
        output.Add(nameof(settings.IsLoggedDataModifiedByProgramHandling), settings.IsLoggedDataModifiedByProgramHandling);
        output.Add(nameof(settings.LTDAdvT60Fit), settings.LTDAdvT60Fit);
        output.Add(nameof(settings.LTDAdvValidRteSlope), settings.LTDAdvValidRteSlope);
        output.Add(nameof(settings.LTDBatteryOk), settings.LTDBatteryOk);
        output.Add(nameof(settings.LTDBlePairingSuccessful), settings.LTDBlePairingSuccessful);
        output.Add(nameof(settings.LTDBtcAnchorConnectedTime), settings.LTDBtcAnchorConnectedTime);
        output.Add(nameof(settings.LTDBtcAnchorIdleTime), settings.LTDBtcAnchorIdleTime);
        output.Add(nameof(settings.LTDBtcCallStramingTime), settings.LTDBtcCallStramingTime);
        output.Add(nameof(settings.LTDBtcCallStreamingRequests), settings.LTDBtcCallStreamingRequests);
        output.Add(nameof(settings.LTDBtcHaUcCallStreamVolChanges), settings.LTDBtcHaUcCallStreamVolChanges);
        output.Add(nameof(settings.LTDBtcHaUcMediaStreamVolChanges), settings.LTDBtcHaUcMediaStreamVolChanges);
        output.Add(nameof(settings.LTDBtcMediaStreamingRequests), settings.LTDBtcMediaStreamingRequests);
        output.Add(nameof(settings.LTDBtcMediaStreamingTime), settings.LTDBtcMediaStreamingTime);
        output.Add(nameof(settings.LTDBtcPairingSuccessful), settings.LTDBtcPairingSuccessful);
        output.Add(nameof(settings.LTDE2eFreqErr), settings.LTDE2eFreqErr);
        output.Add(nameof(settings.LTDFbcActive), settings.LTDFbcActive);
        output.Add(nameof(settings.LTDFbcFrequencyLocation), settings.LTDFbcFrequencyLocation);
        output.Add(nameof(settings.LTDHistBer), settings.LTDHistBer);
        output.Add(nameof(settings.LTDHistogramNfc), settings.LTDHistogramNfc);
        output.Add(nameof(settings.LTDHistSnrLevel), settings.LTDHistSnrLevel);
        output.Add(nameof(settings.LTDHistVcChangesExtended), settings.LTDHistVcChangesExtended);
        output.Add(nameof(settings.LTDHpChanges), settings.LTDHpChanges);
        output.Add(nameof(settings.LTDLevel), settings.LTDLevel);
        output.Add(nameof(settings.LTDMiAudioHiLinkActive), settings.LTDMiAudioHiLinkActive);
        output.Add(nameof(settings.LTDMiAudioLoLinkActive), settings.LTDMiAudioLoLinkActive);
        output.Add(nameof(settings.LTDMicMatching), settings.LTDMicMatching);
        output.Add(nameof(settings.LTDMiDataLinkActive), settings.LTDMiDataLinkActive);
        output.Add(nameof(settings.LTDMiLinkDown), settings.LTDMiLinkDown);
        output.Add(nameof(settings.LTDMiLinkRequestFail), settings.LTDMiLinkRequestFail);
        output.Add(nameof(settings.LTDMobilityClass), settings.LTDMobilityClass);
        output.Add(nameof(settings.LTDNfcRequests), settings.LTDNfcRequests);
        output.Add(nameof(settings.LTDOverallTime), settings.LTDOverallTime);
        output.Add(nameof(settings.LTDPmicStuckCount), settings.LTDPmicStuckCount);
        output.Add(nameof(settings.LTDRfLinkIdle), settings.LTDRfLinkIdle);
        output.Add(nameof(settings.LTDRfOff), settings.LTDRfOff);
        output.Add(nameof(settings.LTDRfReboot), settings.LTDRfReboot);
        output.Add(nameof(settings.LTDScChanges), settings.LTDScChanges);
        output.Add(nameof(settings.LTDSlkRequests), settings.LTDSlkRequests);
        output.Add(nameof(settings.LTDTime), settings.LTDTime);
        output.Add(nameof(settings.LTDTVStreamerCount), settings.LTDTVStreamerCount);
        output.Add(nameof(settings.LTDTVStreamerPairingSuccessful), settings.LTDTVStreamerPairingSuccessful);
        output.Add(nameof(settings.LTDTVStreamerRequestsFailed), settings.LTDTVStreamerRequestsFailed);
        output.Add(nameof(settings.LTDTVStreamerRequestsSuccessful), settings.LTDTVStreamerRequestsSuccessful);
        output.Add(nameof(settings.LTDTVStreamingTime), settings.LTDTVStreamingTime);
        output.Add(nameof(settings.LTDVcChanges), settings.LTDVcChanges);
        output.Add(nameof(settings.LTDWatchdogResets), settings.LTDWatchdogResets);
        output.Add(nameof(settings.SNDClasses), settings.SNDClasses);
        output.Add(nameof(settings.SNDEstimatedSnr), settings.SNDEstimatedSnr);
        output.Add(nameof(settings.SNDLevel), settings.SNDLevel);
        output.Add(nameof(settings.SNDMobilityClass), settings.SNDMobilityClass);
        output.Add(nameof(settings.SNDRegionBeamConv), settings.SNDRegionBeamConv);
        output.Add(nameof(settings.SNDRegionBeamFrontal), settings.SNDRegionBeamFrontal);
        output.Add(nameof(settings.SNDRegionBeamLateral), settings.SNDRegionBeamLateral);
        output.Add(nameof(settings.SNDRegionBeamLinkStatusLis), settings.SNDRegionBeamLinkStatusLis);
        output.Add(nameof(settings.SNDRegionBeamLinkStatusSca), settings.SNDRegionBeamLinkStatusSca);
        output.Add(nameof(settings.SNDStepCounter), settings.SNDStepCounter);
        output.Add(nameof(settings.SNDWindActivity), settings.SNDWindActivity);
        output.Add(nameof(settings.STDClasses), settings.STDClasses);
        output.Add(nameof(settings.STDHp), settings.STDHp);
        output.Add(nameof(settings.STDID), settings.STDID);
        output.Add(nameof(settings.STDLatest), settings.STDLatest);
        output.Add(nameof(settings.STDLatestCalculatedMinute), settings.STDLatestCalculatedMinute);
        output.Add(nameof(settings.STDLevels), settings.STDLevels);
        output.Add(nameof(settings.STDMobilityClass), settings.STDMobilityClass);
        output.Add(nameof(settings.STDNumber), settings.STDNumber);
        output.Add(nameof(settings.STDOwnVoice), settings.STDOwnVoice);
        output.Add(nameof(settings.STDStepCounter), settings.STDStepCounter);
        output.Add(nameof(settings.STDWindActivity), settings.STDWindActivity);
        // After this line the dictionary holds one entry per parameter requested in
        // AddParametersToRequest, each value still an accessor object.
        output.Add(nameof(settings.UniquePatientId), settings.UniquePatientId);
       
        // Second pass: each key keeps its name while its value is swapped for the data the
        // accessor exposes. No keys are added or removed in this loop.
        foreach (var key in output.Keys)
        {
            var value = output[key];

            // Type patterns are tried top to bottom, and the first match wins. A value matching
            // none of them, including a null value, falls to the default case.
            switch (value)
            {
                // Vector parameters become their list of elements, taken from GetElements, rather
                // than a single value.
                case ReadOnlyNumberVectorParameterAccessor numbersAccessor:
                    output[key] = numbersAccessor.GetElements();
                    break;
                // Scalar number parameters are unwrapped to their Value.
                case ReadOnlyNumberParameterAccessor numberAccessor:
                    output[key] = numberAccessor.Value;
                    break;
                // Step parameters are matched by their exact step type. A step accessor over any
                // other step type does not match here and ends up as "Unsupported type".
                case ReadOnlyStepParameterAccessor<DataAnalysisUsageLevelStep_16_2> stepParameterAccessorUsage:
                    output[key] = stepParameterAccessorUsage.Value;
                    break;
                // Parameters whose step type is OnOffLowercaseStep are unwrapped to their Value.
                case ReadOnlyStepParameterAccessor<OnOffLowercaseStep> stepParameterAccessorOnOff:
                    output[key] = stepParameterAccessorOnOff.Value;
                    break;
                // Parameters whose step type is YesNoStep are unwrapped the same way.
                case ReadOnlyStepParameterAccessor<YesNoStep> stepParameterAccessorYesNo:
                    output[key] = stepParameterAccessorYesNo.Value;
                    break;
                default:
                    // The original value is overwritten with this marker string, so callers see
                    // the text rather than the accessor. Supporting a new accessor type needs a
                    // new case above this one.
                    output[key] = "Unsupported type";
                    break;
            }
        }
    }
}
