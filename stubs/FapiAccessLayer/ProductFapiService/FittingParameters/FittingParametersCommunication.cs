// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.FittingParameters
{
    /// <summary>
    /// The parameters every version of FittingParameters has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class FittingParametersCommunication<TCommunication> : ServiceCommunication
        where TCommunication : FittingParametersCommunication<TCommunication>
    {
        protected FittingParametersCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads ExperienceLevel.
        /// </summary>
        public TCommunication GetExperienceLevel()
        {
            Access();
            return (TCommunication)this;
        }
    }
}
