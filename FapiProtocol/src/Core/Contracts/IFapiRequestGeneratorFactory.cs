using FapiAccessLayer.Abstractions;

namespace FapiProtocol.Core.Contracts
{
    /// <summary>
    /// Creates request generators.
    /// </summary>
    public interface IFapiRequestGeneratorFactory
    {
        /// <summary>
        /// A fresh generator on a new request builder.
        /// </summary>
        IFapiRequestGenerator Create();
    }
}
