// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using FapiAccessLayer.ProductFapiConfiguration.Datalogging;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The answered parameters of Datalogging 16.2.
    /// </summary>
    public class SettingViewer_16_2 : ServiceSettingViewer
    {
        public SettingViewer_16_2(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered BsohCellCapacity.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BsohCellCapacity => Number();

        /// <summary>
        /// Answered BsohChargeCurrent.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BsohChargeCurrent => Number();

        /// <summary>
        /// Answered BsohChargingCycle.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BsohChargingCycle => Number();

        /// <summary>
        /// Answered BsohFwCycleCount.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BsohFwCycleCount => Number();

        /// <summary>
        /// Answered BsohInitialBatteryCycleCount.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BsohInitialBatteryCycleCount => Number();

        /// <summary>
        /// Answered BsohLastCycleCount.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BsohLastCycleCount => Number();

        /// <summary>
        /// Answered BsohPmicErrorCount.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BsohPmicErrorCount => Number();

        /// <summary>
        /// Answered BsohStatusFlags.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BsohStatusFlags => Number();

        /// <summary>
        /// Answered BsohTemperature.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BsohTemperature => Number();

        /// <summary>
        /// Answered BsohVoltageAfterCharge.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BsohVoltageAfterCharge => Number();

        /// <summary>
        /// Answered BsohVoltageBeforeCharge.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BsohVoltageBeforeCharge => Number();

        /// <summary>
        /// Answered DataAnalysisUsageLevel.
        /// </summary>
        public ReadOnlyStepParameterAccessor<DataAnalysisUsageLevelStep_16_2> DataAnalysisUsageLevel => Step<DataAnalysisUsageLevelStep_16_2>();

        /// <summary>
        /// Answered DataLoggingEnable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<OnOffLowercaseStep> DataLoggingEnable => Step<OnOffLowercaseStep>();

        /// <summary>
        /// Answered DataLoggingReadOutTimestamp.
        /// </summary>
        public ReadOnlyNumberParameterAccessor DataLoggingReadOutTimestamp => Number();

        /// <summary>
        /// Answered DataLoggingResetTimestamp.
        /// </summary>
        public ReadOnlyNumberParameterAccessor DataLoggingResetTimestamp => Number();

        /// <summary>
        /// Answered EdcUniqueHiIdentifierHigh.
        /// </summary>
        public ReadOnlyNumberParameterAccessor EdcUniqueHiIdentifierHigh => Number();

        /// <summary>
        /// Answered EdcUniqueHiIdentifierLow.
        /// </summary>
        public ReadOnlyNumberParameterAccessor EdcUniqueHiIdentifierLow => Number();

        /// <summary>
        /// Answered IsLoggedDataModifiedByProgramHandling.
        /// </summary>
        public ReadOnlyStepParameterAccessor<YesNoStep> IsLoggedDataModifiedByProgramHandling => Step<YesNoStep>();

        /// <summary>
        /// Answered LTDAdvT60Fit.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDAdvT60Fit => Number();

        /// <summary>
        /// Answered LTDAdvValidRteSlope.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDAdvValidRteSlope => Number();

        /// <summary>
        /// Answered LTDBatteryOk.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDBatteryOk => Number();

        /// <summary>
        /// Answered LTDBlePairingSuccessful.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDBlePairingSuccessful => Number();

        /// <summary>
        /// Answered LTDBtcAnchorConnectedTime.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDBtcAnchorConnectedTime => Number();

        /// <summary>
        /// Answered LTDBtcAnchorIdleTime.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDBtcAnchorIdleTime => Number();

        /// <summary>
        /// Answered LTDBtcCallStramingTime.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDBtcCallStramingTime => Number();

        /// <summary>
        /// Answered LTDBtcCallStreamingRequests.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDBtcCallStreamingRequests => Number();

        /// <summary>
        /// Answered LTDBtcHaUcCallStreamVolChanges.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDBtcHaUcCallStreamVolChanges => Number();

        /// <summary>
        /// Answered LTDBtcHaUcMediaStreamVolChanges.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDBtcHaUcMediaStreamVolChanges => Number();

        /// <summary>
        /// Answered LTDBtcMediaStreamingRequests.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDBtcMediaStreamingRequests => Number();

        /// <summary>
        /// Answered LTDBtcMediaStreamingTime.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDBtcMediaStreamingTime => Number();

        /// <summary>
        /// Answered LTDBtcPairingSuccessful.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDBtcPairingSuccessful => Number();

        /// <summary>
        /// Answered LTDE2eFreqErr.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDE2eFreqErr => Number();

        /// <summary>
        /// Answered LTDFbcActive.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDFbcActive => Number();

        /// <summary>
        /// Answered LTDFbcFrequencyLocation.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDFbcFrequencyLocation => Number();

        /// <summary>
        /// Answered LTDHistBer.
        /// </summary>
        public ReadOnlyNumberVectorParameterAccessor LTDHistBer => NumberVector();

        /// <summary>
        /// Answered LTDHistogramNfc.
        /// </summary>
        public ReadOnlyNumberVectorParameterAccessor LTDHistogramNfc => NumberVector();

        /// <summary>
        /// Answered LTDHistSnrLevel.
        /// </summary>
        public ReadOnlyNumberVectorParameterAccessor LTDHistSnrLevel => NumberVector();

        /// <summary>
        /// Answered LTDHistVcChangesExtended.
        /// </summary>
        public ReadOnlyNumberVectorParameterAccessor LTDHistVcChangesExtended => NumberVector();

        /// <summary>
        /// Answered LTDHpChanges.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDHpChanges => Number();

        /// <summary>
        /// Answered LTDLevel.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDLevel => Number();

        /// <summary>
        /// Answered LTDMiAudioHiLinkActive.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDMiAudioHiLinkActive => Number();

        /// <summary>
        /// Answered LTDMiAudioLoLinkActive.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDMiAudioLoLinkActive => Number();

        /// <summary>
        /// Answered LTDMicMatching.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDMicMatching => Number();

        /// <summary>
        /// Answered LTDMiDataLinkActive.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDMiDataLinkActive => Number();

        /// <summary>
        /// Answered LTDMiLinkDown.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDMiLinkDown => Number();

        /// <summary>
        /// Answered LTDMiLinkRequestFail.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDMiLinkRequestFail => Number();

        /// <summary>
        /// Answered LTDMobilityClass.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDMobilityClass => Number();

        /// <summary>
        /// Answered LTDNfcRequests.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDNfcRequests => Number();

        /// <summary>
        /// Answered LTDOverallTime.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDOverallTime => Number();

        /// <summary>
        /// Answered LTDPmicStuckCount.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDPmicStuckCount => Number();

        /// <summary>
        /// Answered LTDRfLinkIdle.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDRfLinkIdle => Number();

        /// <summary>
        /// Answered LTDRfOff.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDRfOff => Number();

        /// <summary>
        /// Answered LTDRfReboot.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDRfReboot => Number();

        /// <summary>
        /// Answered LTDScChanges.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDScChanges => Number();

        /// <summary>
        /// Answered LTDSlkRequests.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDSlkRequests => Number();

        /// <summary>
        /// Answered LTDTime.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDTime => Number();

        /// <summary>
        /// Answered LTDTVStreamerCount.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDTVStreamerCount => Number();

        /// <summary>
        /// Answered LTDTVStreamerPairingSuccessful.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDTVStreamerPairingSuccessful => Number();

        /// <summary>
        /// Answered LTDTVStreamerRequestsFailed.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDTVStreamerRequestsFailed => Number();

        /// <summary>
        /// Answered LTDTVStreamerRequestsSuccessful.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDTVStreamerRequestsSuccessful => Number();

        /// <summary>
        /// Answered LTDTVStreamingTime.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDTVStreamingTime => Number();

        /// <summary>
        /// Answered LTDVcChanges.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDVcChanges => Number();

        /// <summary>
        /// Answered LTDWatchdogResets.
        /// </summary>
        public ReadOnlyNumberParameterAccessor LTDWatchdogResets => Number();

        /// <summary>
        /// Answered SNDClasses.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDClasses => Number();

        /// <summary>
        /// Answered SNDEstimatedSnr.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDEstimatedSnr => Number();

        /// <summary>
        /// Answered SNDLevel.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDLevel => Number();

        /// <summary>
        /// Answered SNDMobilityClass.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDMobilityClass => Number();

        /// <summary>
        /// Answered SNDRegionBeamConv.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDRegionBeamConv => Number();

        /// <summary>
        /// Answered SNDRegionBeamFrontal.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDRegionBeamFrontal => Number();

        /// <summary>
        /// Answered SNDRegionBeamLateral.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDRegionBeamLateral => Number();

        /// <summary>
        /// Answered SNDRegionBeamLinkStatusLis.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDRegionBeamLinkStatusLis => Number();

        /// <summary>
        /// Answered SNDRegionBeamLinkStatusSca.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDRegionBeamLinkStatusSca => Number();

        /// <summary>
        /// Answered SNDStepCounter.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDStepCounter => Number();

        /// <summary>
        /// Answered SNDWindActivity.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDWindActivity => Number();

        /// <summary>
        /// Answered STDClasses.
        /// </summary>
        public ReadOnlyNumberVectorParameterAccessor STDClasses => NumberVector();

        /// <summary>
        /// Answered STDHp.
        /// </summary>
        public ReadOnlyNumberParameterAccessor STDHp => Number();

        /// <summary>
        /// Answered STDID.
        /// </summary>
        public ReadOnlyNumberParameterAccessor STDID => Number();

        /// <summary>
        /// Answered STDLatest.
        /// </summary>
        public ReadOnlyNumberParameterAccessor STDLatest => Number();

        /// <summary>
        /// Answered STDLatestCalculatedMinute.
        /// </summary>
        public ReadOnlyNumberParameterAccessor STDLatestCalculatedMinute => Number();

        /// <summary>
        /// Answered STDLevels.
        /// </summary>
        public ReadOnlyNumberVectorParameterAccessor STDLevels => NumberVector();

        /// <summary>
        /// Answered STDMobilityClass.
        /// </summary>
        public ReadOnlyNumberParameterAccessor STDMobilityClass => Number();

        /// <summary>
        /// Answered STDNumber.
        /// </summary>
        public ReadOnlyNumberParameterAccessor STDNumber => Number();

        /// <summary>
        /// Answered STDOwnVoice.
        /// </summary>
        public ReadOnlyNumberParameterAccessor STDOwnVoice => Number();

        /// <summary>
        /// Answered STDStepCounter.
        /// </summary>
        public ReadOnlyNumberParameterAccessor STDStepCounter => Number();

        /// <summary>
        /// Answered STDWindActivity.
        /// </summary>
        public ReadOnlyNumberParameterAccessor STDWindActivity => Number();

        /// <summary>
        /// Answered UniquePatientId.
        /// </summary>
        public ReadOnlyNumberParameterAccessor UniquePatientId => Number();
    }
}
