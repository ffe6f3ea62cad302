// Stand-in for the FAPI contracts package FapiProtocol.Core.Contracts that the hearing-aid SDK builds on (not served by any registry).
namespace FapiProtocol.Core.Contracts
{
    /// <summary>
    /// A FAPI service contract offered by a hearing instrument.
    /// </summary>
    public interface IFapiContract
    {
        /// <summary>
        /// Contract id.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Contract version.
        /// </summary>
        Version Version { get; }
    }
}
