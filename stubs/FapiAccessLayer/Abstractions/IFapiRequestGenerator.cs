// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.Abstractions
{
    /// <summary>
    /// Collects parameter accesses and serializes them into one FAPI request.
    /// </summary>
    public interface IFapiRequestGenerator
    {
        /// <summary>
        /// Parameters added from now on are written permanently.
        /// </summary>
        IFapiRequestGenerator AsPermanentSetting();

        /// <summary>
        /// Parameters added from now on are only read.
        /// </summary>
        IFapiRequestGenerator AsReadOnlySetting();

        /// <summary>
        /// The service version whose parameters are added next.
        /// </summary>
        T SelectService<T>() where T : ServiceCommunication;

        /// <summary>
        /// The request holding every parameter added so far.
        /// </summary>
        FapiRequest SerializeFapiCommunicationRequest();
    }
}
