// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The parameters every version of Datalogging has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class DataloggingCommunication<TCommunication> : ServiceCommunication
        where TCommunication : DataloggingCommunication<TCommunication>
    {
        protected DataloggingCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads SnapshotClasses.
        /// </summary>
        public TCommunication GetSnapshotClasses()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads SnapshotEstimatedSnr.
        /// </summary>
        public TCommunication GetSnapshotEstimatedSnr()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads SnapshotWindActivity.
        /// </summary>
        public TCommunication GetSnapshotWindActivity()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads SnapshotLevel.
        /// </summary>
        public TCommunication GetSnapshotLevel()
        {
            Access();
            return (TCommunication)this;
        }
    }
}
