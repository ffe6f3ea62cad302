// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using System.Runtime.CompilerServices;

namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The parameters of Datalogging 16.2 a request reads; each Get adds one and returns this.
    /// </summary>
    public class Communication_16_2 : ServiceCommunication
    {
        public Communication_16_2(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads BsohCellCapacity.
        /// </summary>
        public Communication_16_2 GetBsohCellCapacity() => Read();

        /// <summary>
        /// Reads BsohChargeCurrent.
        /// </summary>
        public Communication_16_2 GetBsohChargeCurrent() => Read();

        /// <summary>
        /// Reads BsohChargingCycle.
        /// </summary>
        public Communication_16_2 GetBsohChargingCycle() => Read();

        /// <summary>
        /// Reads BsohFwCycleCount.
        /// </summary>
        public Communication_16_2 GetBsohFwCycleCount() => Read();

        /// <summary>
        /// Reads BsohInitialBatteryCycleCount.
        /// </summary>
        public Communication_16_2 GetBsohInitialBatteryCycleCount() => Read();

        /// <summary>
        /// Reads BsohLastCycleCount.
        /// </summary>
        public Communication_16_2 GetBsohLastCycleCount() => Read();

        /// <summary>
        /// Reads BsohPmicErrorCount.
        /// </summary>
        public Communication_16_2 GetBsohPmicErrorCount() => Read();

        /// <summary>
        /// Reads BsohStatusFlags.
        /// </summary>
        public Communication_16_2 GetBsohStatusFlags() => Read();

        /// <summary>
        /// Reads BsohTemperature.
        /// </summary>
        public Communication_16_2 GetBsohTemperature() => Read();

        /// <summary>
        /// Reads BsohVoltageAfterCharge.
        /// </summary>
        public Communication_16_2 GetBsohVoltageAfterCharge() => Read();

        /// <summary>
        /// Reads BsohVoltageBeforeCharge.
        /// </summary>
        public Communication_16_2 GetBsohVoltageBeforeCharge() => Read();

        /// <summary>
        /// Reads DataAnalysisUsageLevel.
        /// </summary>
        public Communication_16_2 GetDataAnalysisUsageLevel() => Read();

        /// <summary>
        /// Reads DataLoggingEnable.
        /// </summary>
        public Communication_16_2 GetDataLoggingEnable() => Read();

        /// <summary>
        /// Reads DataLoggingReadOutTimestamp.
        /// </summary>
        public Communication_16_2 GetDataLoggingReadOutTimestamp() => Read();

        /// <summary>
        /// Reads DataLoggingResetTimestamp.
        /// </summary>
        public Communication_16_2 GetDataLoggingResetTimestamp() => Read();

        /// <summary>
        /// Reads EdcUniqueHiIdentifierHigh.
        /// </summary>
        public Communication_16_2 GetEdcUniqueHiIdentifierHigh() => Read();

        /// <summary>
        /// Reads EdcUniqueHiIdentifierLow.
        /// </summary>
        public Communication_16_2 GetEdcUniqueHiIdentifierLow() => Read();

        /// <summary>
        /// Reads IsLoggedDataModifiedByProgramHandling.
        /// </summary>
        public Communication_16_2 GetIsLoggedDataModifiedByProgramHandling() => Read();

        /// <summary>
        /// Reads LTDAdvT60Fit.
        /// </summary>
        public Communication_16_2 GetLTDAdvT60Fit() => Read();

        /// <summary>
        /// Reads LTDAdvValidRteSlope.
        /// </summary>
        public Communication_16_2 GetLTDAdvValidRteSlope() => Read();

        /// <summary>
        /// Reads LTDBatteryOk.
        /// </summary>
        public Communication_16_2 GetLTDBatteryOk() => Read();

        /// <summary>
        /// Reads LTDBlePairingSuccessful.
        /// </summary>
        public Communication_16_2 GetLTDBlePairingSuccessful() => Read();

        /// <summary>
        /// Reads LTDBtcAnchorConnectedTime.
        /// </summary>
        public Communication_16_2 GetLTDBtcAnchorConnectedTime() => Read();

        /// <summary>
        /// Reads LTDBtcAnchorIdleTime.
        /// </summary>
        public Communication_16_2 GetLTDBtcAnchorIdleTime() => Read();

        /// <summary>
        /// Reads LTDBtcCallStramingTime.
        /// </summary>
        public Communication_16_2 GetLTDBtcCallStramingTime() => Read();

        /// <summary>
        /// Reads LTDBtcCallStreamingRequests.
        /// </summary>
        public Communication_16_2 GetLTDBtcCallStreamingRequests() => Read();

        /// <summary>
        /// Reads LTDBtcHaUcCallStreamVolChanges.
        /// </summary>
        public Communication_16_2 GetLTDBtcHaUcCallStreamVolChanges() => Read();

        /// <summary>
        /// Reads LTDBtcHaUcMediaStreamVolChanges.
        /// </summary>
        public Communication_16_2 GetLTDBtcHaUcMediaStreamVolChanges() => Read();

        /// <summary>
        /// Reads LTDBtcMediaStreamingRequests.
        /// </summary>
        public Communication_16_2 GetLTDBtcMediaStreamingRequests() => Read();

        /// <summary>
        /// Reads LTDBtcMediaStreamingTime.
        /// </summary>
        public Communication_16_2 GetLTDBtcMediaStreamingTime() => Read();

        /// <summary>
        /// Reads LTDBtcPairingSuccessful.
        /// </summary>
        public Communication_16_2 GetLTDBtcPairingSuccessful() => Read();

        /// <summary>
        /// Reads LTDE2eFreqErr.
        /// </summary>
        public Communication_16_2 GetLTDE2eFreqErr() => Read();

        /// <summary>
        /// Reads LTDFbcActive.
        /// </summary>
        public Communication_16_2 GetLTDFbcActive() => Read();

        /// <summary>
        /// Reads LTDFbcFrequencyLocation.
        /// </summary>
        public Communication_16_2 GetLTDFbcFrequencyLocation() => Read();

        /// <summary>
        /// Reads LTDHistBer.
        /// </summary>
        public Communication_16_2 GetLTDHistBer() => Read();

        /// <summary>
        /// Reads LTDHistogramNfc.
        /// </summary>
        public Communication_16_2 GetLTDHistogramNfc() => Read();

        /// <summary>
        /// Reads LTDHistSnrLevel.
        /// </summary>
        public Communication_16_2 GetLTDHistSnrLevel() => Read();

        /// <summary>
        /// Reads LTDHistVcChangesExtended.
        /// </summary>
        public Communication_16_2 GetLTDHistVcChangesExtended() => Read();

        /// <summary>
        /// Reads LTDHpChanges.
        /// </summary>
        public Communication_16_2 GetLTDHpChanges() => Read();

        /// <summary>
        /// Reads LTDLevel.
        /// </summary>
        public Communication_16_2 GetLTDLevel() => Read();

        /// <summary>
        /// Reads LTDMiAudioHiLinkActive.
        /// </summary>
        public Communication_16_2 GetLTDMiAudioHiLinkActive() => Read();

        /// <summary>
        /// Reads LTDMiAudioLoLinkActive.
        /// </summary>
        public Communication_16_2 GetLTDMiAudioLoLinkActive() => Read();

        /// <summary>
        /// Reads LTDMicMatching.
        /// </summary>
        public Communication_16_2 GetLTDMicMatching() => Read();

        /// <summary>
        /// Reads LTDMiDataLinkActive.
        /// </summary>
        public Communication_16_2 GetLTDMiDataLinkActive() => Read();

        /// <summary>
        /// Reads LTDMiLinkDown.
        /// </summary>
        public Communication_16_2 GetLTDMiLinkDown() => Read();

        /// <summary>
        /// Reads LTDMiLinkRequestFail.
        /// </summary>
        public Communication_16_2 GetLTDMiLinkRequestFail() => Read();

        /// <summary>
        /// Reads LTDMobilityClass.
        /// </summary>
        public Communication_16_2 GetLTDMobilityClass() => Read();

        /// <summary>
        /// Reads LTDNfcRequests.
        /// </summary>
        public Communication_16_2 GetLTDNfcRequests() => Read();

        /// <summary>
        /// Reads LTDOverallTime.
        /// </summary>
        public Communication_16_2 GetLTDOverallTime() => Read();

        /// <summary>
        /// Reads LTDPmicStuckCount.
        /// </summary>
        public Communication_16_2 GetLTDPmicStuckCount() => Read();

        /// <summary>
        /// Reads LTDRfLinkIdle.
        /// </summary>
        public Communication_16_2 GetLTDRfLinkIdle() => Read();

        /// <summary>
        /// Reads LTDRfOff.
        /// </summary>
        public Communication_16_2 GetLTDRfOff() => Read();

        /// <summary>
        /// Reads LTDRfReboot.
        /// </summary>
        public Communication_16_2 GetLTDRfReboot() => Read();

        /// <summary>
        /// Reads LTDScChanges.
        /// </summary>
        public Communication_16_2 GetLTDScChanges() => Read();

        /// <summary>
        /// Reads LTDSlkRequests.
        /// </summary>
        public Communication_16_2 GetLTDSlkRequests() => Read();

        /// <summary>
        /// Reads LTDTime.
        /// </summary>
        public Communication_16_2 GetLTDTime() => Read();

        /// <summary>
        /// Reads LTDTVStreamerCount.
        /// </summary>
        public Communication_16_2 GetLTDTVStreamerCount() => Read();

        /// <summary>
        /// Reads LTDTVStreamerPairingSuccessful.
        /// </summary>
        public Communication_16_2 GetLTDTVStreamerPairingSuccessful() => Read();

        /// <summary>
        /// Reads LTDTVStreamerRequestsFailed.
        /// </summary>
        public Communication_16_2 GetLTDTVStreamerRequestsFailed() => Read();

        /// <summary>
        /// Reads LTDTVStreamerRequestsSuccessful.
        /// </summary>
        public Communication_16_2 GetLTDTVStreamerRequestsSuccessful() => Read();

        /// <summary>
        /// Reads LTDTVStreamingTime.
        /// </summary>
        public Communication_16_2 GetLTDTVStreamingTime() => Read();

        /// <summary>
        /// Reads LTDVcChanges.
        /// </summary>
        public Communication_16_2 GetLTDVcChanges() => Read();

        /// <summary>
        /// Reads LTDWatchdogResets.
        /// </summary>
        public Communication_16_2 GetLTDWatchdogResets() => Read();

        /// <summary>
        /// Reads SNDClasses.
        /// </summary>
        public Communication_16_2 GetSNDClasses() => Read();

        /// <summary>
        /// Reads SNDEstimatedSnr.
        /// </summary>
        public Communication_16_2 GetSNDEstimatedSnr() => Read();

        /// <summary>
        /// Reads SNDLevel.
        /// </summary>
        public Communication_16_2 GetSNDLevel() => Read();

        /// <summary>
        /// Reads SNDMobilityClass.
        /// </summary>
        public Communication_16_2 GetSNDMobilityClass() => Read();

        /// <summary>
        /// Reads SNDRegionBeamConv.
        /// </summary>
        public Communication_16_2 GetSNDRegionBeamConv() => Read();

        /// <summary>
        /// Reads SNDRegionBeamFrontal.
        /// </summary>
        public Communication_16_2 GetSNDRegionBeamFrontal() => Read();

        /// <summary>
        /// Reads SNDRegionBeamLateral.
        /// </summary>
        public Communication_16_2 GetSNDRegionBeamLateral() => Read();

        /// <summary>
        /// Reads SNDRegionBeamLinkStatusLis.
        /// </summary>
        public Communication_16_2 GetSNDRegionBeamLinkStatusLis() => Read();

        /// <summary>
        /// Reads SNDRegionBeamLinkStatusSca.
        /// </summary>
        public Communication_16_2 GetSNDRegionBeamLinkStatusSca() => Read();

        /// <summary>
        /// Reads SNDStepCounter.
        /// </summary>
        public Communication_16_2 GetSNDStepCounter() => Read();

        /// <summary>
        /// Reads SNDWindActivity.
        /// </summary>
        public Communication_16_2 GetSNDWindActivity() => Read();

        /// <summary>
        /// Reads STDClasses.
        /// </summary>
        public Communication_16_2 GetSTDClasses() => Read();

        /// <summary>
        /// Reads STDHp.
        /// </summary>
        public Communication_16_2 GetSTDHp() => Read();

        /// <summary>
        /// Reads STDID.
        /// </summary>
        public Communication_16_2 GetSTDID() => Read();

        /// <summary>
        /// Reads STDLatest.
        /// </summary>
        public Communication_16_2 GetSTDLatest() => Read();

        /// <summary>
        /// Reads STDLatestCalculatedMinute.
        /// </summary>
        public Communication_16_2 GetSTDLatestCalculatedMinute() => Read();

        /// <summary>
        /// Reads STDLevels.
        /// </summary>
        public Communication_16_2 GetSTDLevels() => Read();

        /// <summary>
        /// Reads STDMobilityClass.
        /// </summary>
        public Communication_16_2 GetSTDMobilityClass() => Read();

        /// <summary>
        /// Reads STDNumber.
        /// </summary>
        public Communication_16_2 GetSTDNumber() => Read();

        /// <summary>
        /// Reads STDOwnVoice.
        /// </summary>
        public Communication_16_2 GetSTDOwnVoice() => Read();

        /// <summary>
        /// Reads STDStepCounter.
        /// </summary>
        public Communication_16_2 GetSTDStepCounter() => Read();

        /// <summary>
        /// Reads STDWindActivity.
        /// </summary>
        public Communication_16_2 GetSTDWindActivity() => Read();

        /// <summary>
        /// Reads UniquePatientId.
        /// </summary>
        public Communication_16_2 GetUniquePatientId() => Read();

        private Communication_16_2 Read([CallerMemberName] string getMethodName = null)
        {
            Access(getMethodName);
            return this;
        }
    }
}
