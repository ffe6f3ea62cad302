// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using FapiAccessLayer.ProductFapiConfiguration.NaturalFocus;

namespace FapiAccessLayer.ProductFapiService.NaturalFocus
{
    /// <summary>
    /// The parameters of NaturalFocus 2.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_2_0 : NaturalFocusCommunication<Communication_2_0>
    {
        public Communication_2_0(FapiRequestBuilder builder)
            : base(builder)
        {
        }

        /// <summary>
        /// Reads NaturalFocusStrengthPreset.
        /// </summary>
        public Communication_2_0 GetNaturalFocusStrengthPreset()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Writes NaturalFocusStrengthPreset.
        /// </summary>
        public Communication_2_0 SetNaturalFocusStrengthPreset(NaturalFocusStrengthPresetStep_2_0 step)
        {
            Write(step);
            return this;
        }
    }
}
