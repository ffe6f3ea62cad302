using FapiProtocol.Core.Contracts;

namespace FapiProtocol.Core.Internals
{
    /// <summary>
    /// Creates FAPI protocol functions.
    /// </summary>
    internal class FapiProtocolFunctionFactory : IFapiProtocolFunctionFactory
    {
    }
}
