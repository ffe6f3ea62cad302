using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.Abstractions;

namespace FapiProtocol.Core.Contracts
{
    /// <summary>
    /// Creates setting viewers on answered requests.
    /// </summary>
    public interface IFapiSettingViewerFactory
    {
        /// <summary>
        /// A viewer on the given request.
        /// </summary>
        IFapiSettingViewer Create(FapiRequest fapiRequest);
    }
}
