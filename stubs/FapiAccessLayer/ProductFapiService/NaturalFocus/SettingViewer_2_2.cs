// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.ProductFapiConfiguration.NaturalFocus;

namespace FapiAccessLayer.ProductFapiService.NaturalFocus
{
    /// <summary>
    /// The answered parameters of NaturalFocus 2.2.
    /// </summary>
    public class SettingViewer_2_2 : NaturalFocusSettingViewer
    {
        public SettingViewer_2_2(FapiRequest request)
            : base(request)
        {
        }

        /// <summary>
        /// Answered NaturalFocusStrengthPreset.
        /// </summary>
        public ReadOnlyStepParameterAccessor<NaturalFocusStrengthPresetStep_2_2> NaturalFocusStrengthPreset => Step<NaturalFocusStrengthPresetStep_2_2>();

        /// <summary>
        /// Answered MultiSourceCompressionAvailable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<BoolStep> MultiSourceCompressionAvailable => Step<BoolStep>();

        /// <summary>
        /// Answered MultiSourceCompressionActive.
        /// </summary>
        public ReadOnlyProgramStepParameterAccessor<BoolStep> MultiSourceCompressionActive => ProgramStep<BoolStep>();
    }
}
