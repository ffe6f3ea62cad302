// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using FapiAccessLayer.ProductFapiConfiguration.NaturalFocus;

namespace FapiAccessLayer.ProductFapiService.NaturalFocus
{
    /// <summary>
    /// The parameters of NaturalFocus 2.2 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_2_2 : NaturalFocusCommunication<Communication_2_2>
    {
        public Communication_2_2(FapiRequestBuilder builder)
            : base(builder)
        {
        }

        /// <summary>
        /// Reads NaturalFocusStrengthPreset.
        /// </summary>
        public Communication_2_2 GetNaturalFocusStrengthPreset()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Writes NaturalFocusStrengthPreset.
        /// </summary>
        public Communication_2_2 SetNaturalFocusStrengthPreset(NaturalFocusStrengthPresetStep_2_2 step)
        {
            Write(step);
            return this;
        }

        /// <summary>
        /// Reads MultiSourceCompressionAvailable.
        /// </summary>
        public Communication_2_2 GetMultiSourceCompressionAvailable()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads MultiSourceCompressionActive in the given program.
        /// </summary>
        public Communication_2_2 GetMultiSourceCompressionActive(int programId)
        {
            AccessInProgram(programId);
            return this;
        }
    }
}
