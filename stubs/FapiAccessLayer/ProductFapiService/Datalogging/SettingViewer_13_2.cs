// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The answered parameters of Datalogging 13.2.
    /// </summary>
    public class SettingViewer_13_2 : DataloggingSettingViewer
    {
        public SettingViewer_13_2(FapiRequest request)
            : base(request)
        {
        }

        /// <summary>
        /// Answered SnapshotOwnVoice.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SnapshotOwnVoice => Number();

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

        /// <summary>
        /// Answered SNDRegionBeamLinkStatusSca.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDRegionBeamLinkStatusSca => Number();

        /// <summary>
        /// Answered SNDRegionBeamLinkStatusLis.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SNDRegionBeamLinkStatusLis => Number();
    }
}
