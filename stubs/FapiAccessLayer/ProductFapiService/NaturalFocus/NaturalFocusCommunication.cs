// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using FapiAccessLayer.ProductFapiConfiguration.NaturalFocus;

namespace FapiAccessLayer.ProductFapiService.NaturalFocus
{
    /// <summary>
    /// The parameters every version of NaturalFocus has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class NaturalFocusCommunication<TCommunication> : ServiceCommunication
        where TCommunication : NaturalFocusCommunication<TCommunication>
    {
        protected NaturalFocusCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads NaturalFocusAvailable.
        /// </summary>
        public TCommunication GetNaturalFocusAvailable()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads NaturalFocusActive in the given program.
        /// </summary>
        public TCommunication GetNaturalFocusActive(int programId)
        {
            AccessInProgram(programId);
            return (TCommunication)this;
        }
    }
}
