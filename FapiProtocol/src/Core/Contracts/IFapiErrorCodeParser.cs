namespace FapiProtocol.Core.Contracts
{
    /// <summary>
    /// Describes FAPI error codes.
    /// </summary>
    public interface IFapiErrorCodeParser
    {
        /// <summary>
        /// The code and its name.
        /// </summary>
        string ToErrorCodeDescription(int errorCode);
    }
}
