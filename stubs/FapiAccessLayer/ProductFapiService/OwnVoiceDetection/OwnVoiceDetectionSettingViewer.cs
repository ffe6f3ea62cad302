// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.ProductFapiConfiguration.OwnVoiceDetection;

namespace FapiAccessLayer.ProductFapiService.OwnVoiceDetection
{
    /// <summary>
    /// The answered parameters every version of OwnVoiceDetection has.
    /// </summary>
    public abstract class OwnVoiceDetectionSettingViewer : ServiceSettingViewer
    {
        protected OwnVoiceDetectionSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered OvdApplicationEnable.
        /// </summary>
        public ReadOnlyProgramStepParameterAccessor<BoolStep> OvdApplicationEnable => ProgramStep<BoolStep>();

        /// <summary>
        /// Answered OvdTrainingSuccessful.
        /// </summary>
        public ReadOnlyStepParameterAccessor<BoolStep> OvdTrainingSuccessful => Step<BoolStep>();
    }
}
