// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.ProductFapiConfiguration.OwnVoiceDetection;

namespace FapiAccessLayer.ProductFapiService.OwnVoiceDetection
{
    /// <summary>
    /// The answered parameters of OwnVoiceDetection 4.0.
    /// </summary>
    public class SettingViewer_4_0 : OwnVoiceDetectionSettingViewer
    {
        public SettingViewer_4_0(FapiRequest request)
            : base(request)
        {
        }

        /// <summary>
        /// Answered OvdStrength.
        /// </summary>
        public ReadOnlyStepParameterAccessor<OvdStrengthStep_4_0> OvdStrength => Step<OvdStrengthStep_4_0>();
    }
}
