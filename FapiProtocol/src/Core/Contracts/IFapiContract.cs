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
