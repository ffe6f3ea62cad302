// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.MicMode
{
    /// <summary>
    /// The parameters every version of MicMode has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class MicModeCommunication<TCommunication> : ServiceCommunication
        where TCommunication : MicModeCommunication<TCommunication>
    {
        protected MicModeCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads MicMode in the given program.
        /// </summary>
        public TCommunication GetMicMode(int programId)
        {
            AccessInProgram(programId);
            return (TCommunication)this;
        }
    }
}
