namespace FapiProtocol.Core.Contracts
{
    /// <summary>
    /// Creates FAPI protocol functions.
    /// </summary>
    public interface IFapiProtocolFunctionFactory
    {
    }
}
