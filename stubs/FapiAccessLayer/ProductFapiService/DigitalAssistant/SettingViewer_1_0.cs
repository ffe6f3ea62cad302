// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.DigitalAssistant
{
    /// <summary>
    /// The answered parameters of DigitalAssistant 1.0.
    /// </summary>
    public class SettingViewer_1_0 : ServiceSettingViewer
    {
        public SettingViewer_1_0(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered DigitalAssistantEnable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<OnOffLowercaseStep> DigitalAssistantEnable => Step<OnOffLowercaseStep>();

        /// <summary>
        /// Answered DigitalAssistantGuid.
        /// </summary>
        public ReadOnlyScaledNumberVectorParameterAccessor DigitalAssistantGuid => ScaledNumberVector();

        /// <summary>
        /// Answered FourBandLevelMeter.
        /// </summary>
        public ReadOnlyScaledNumberVectorParameterAccessor FourBandLevelMeter => ScaledNumberVector();

        /// <summary>
        /// Answered DigitalAssistantSettingsChanged.
        /// </summary>
        public ReadOnlyStepParameterAccessor<OnOffLowercaseStep> DigitalAssistantSettingsChanged => Step<OnOffLowercaseStep>();

        /// <summary>
        /// Answered DigitalAssistantAvailable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<BoolStep> DigitalAssistantAvailable => Step<BoolStep>();
    }
}
