// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.ProductFapiConfiguration.ChannelGain;

namespace FapiAccessLayer.ProductFapiService.ChannelGain
{
    /// <summary>
    /// The answered parameters every version of ChannelGain has.
    /// </summary>
    public abstract class ChannelGainSettingViewer : ServiceSettingViewer
    {
        protected ChannelGainSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered GainLimitOffsets.
        /// </summary>
        public ReadOnlyProgramStepParameterAccessor<GainStep> GainLimitOffsets => ProgramStep<GainStep>();

        /// <summary>
        /// Answered PhysicalGains.
        /// </summary>
        public ReadOnlyProgramStepParameterAccessor<GainStep> PhysicalGains => ProgramStep<GainStep>();

        /// <summary>
        /// Answered BroadbandGainLimit.
        /// </summary>
        public ReadOnlyProgramStepParameterAccessor<GainStep> BroadbandGainLimit => ProgramStep<GainStep>();
    }
}
