// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using FapiAccessLayer.ProductFapiConfiguration.NaturalFocus;

namespace FapiAccessLayer.ProductFapiService.NaturalFocus
{
    /// <summary>
    /// The parameters of NaturalFocus 2.1 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_2_1 : NaturalFocusCommunication<Communication_2_1>
    {
        public Communication_2_1(FapiRequestBuilder builder)
            : base(builder)
        {
        }

        /// <summary>
        /// Reads NaturalFocusStrengthPreset.
        /// </summary>
        public Communication_2_1 GetNaturalFocusStrengthPreset()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Writes NaturalFocusStrengthPreset.
        /// </summary>
        public Communication_2_1 SetNaturalFocusStrengthPreset(NaturalFocusStrengthPresetStep_2_1 step)
        {
            Write(step);
            return this;
        }

        /// <summary>
        /// Reads MultiSourceCompressionAvailable.
        /// </summary>
        public Communication_2_1 GetMultiSourceCompressionAvailable()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads MultiSourceCompressionActive in the given program.
        /// </summary>
        public Communication_2_1 GetMultiSourceCompressionActive(int programId)
        {
            AccessInProgram(programId);
            return this;
        }
    }
}
