// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The answered parameters every version of Datalogging has.
    /// </summary>
    public abstract class DataloggingSettingViewer : ServiceSettingViewer
    {
        protected DataloggingSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered SnapshotClasses.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SnapshotClasses => Number();

        /// <summary>
        /// Answered SnapshotEstimatedSnr.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SnapshotEstimatedSnr => Number();

        /// <summary>
        /// Answered SnapshotWindActivity.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SnapshotWindActivity => Number();

        /// <summary>
        /// Answered SnapshotLevel.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SnapshotLevel => Number();
    }
}
