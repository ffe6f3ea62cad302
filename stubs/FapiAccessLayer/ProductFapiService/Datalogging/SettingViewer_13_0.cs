// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The answered parameters of Datalogging 13.0.
    /// </summary>
    public class SettingViewer_13_0 : DataloggingSettingViewer
    {
        public SettingViewer_13_0(FapiRequest request)
            : base(request)
        {
        }

        /// <summary>
        /// Answered SnapshotRegionBeamConv.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SnapshotRegionBeamConv => Number();

        /// <summary>
        /// Answered SnapshotRegionBeamFrontal.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SnapshotRegionBeamFrontal => Number();

        /// <summary>
        /// Answered SnapshotRegionBeamLateral.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SnapshotRegionBeamLateral => Number();
    }
}
