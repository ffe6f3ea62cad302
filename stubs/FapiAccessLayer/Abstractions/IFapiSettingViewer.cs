// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.Abstractions
{
    /// <summary>
    /// Reads the answered values of a FAPI request.
    /// </summary>
    public interface IFapiSettingViewer
    {
        /// <summary>
        /// The answered parameters of one service version.
        /// </summary>
        T SelectService<T>() where T : ServiceSettingViewer;
    }
}
