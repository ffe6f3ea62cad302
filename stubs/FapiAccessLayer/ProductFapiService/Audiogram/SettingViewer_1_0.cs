// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.Audiogram
{
    /// <summary>
    /// The answered parameters of Audiogram 1.0.
    /// </summary>
    public class SettingViewer_1_0 : ServiceSettingViewer
    {
        public SettingViewer_1_0(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered AudiogramDataAvailable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<BoolStep> AudiogramDataAvailable => Step<BoolStep>();

        /// <summary>
        /// Answered AudiogramAc.
        /// </summary>
        public ReadOnlyNumberVectorParameterAccessor AudiogramAc => NumberVector();
    }
}
