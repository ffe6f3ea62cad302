/*
 * Supplies a new request generator, built on a fresh FapiRequestBuilder, on every Create call.
 */
using FapiAccessLayer;
using FapiAccessLayer.Abstractions;
using FapiProtocol.Core.Contracts;

namespace FapiProtocol.Core.Internals
{
    internal class FapiRequestGeneratorFactory : IFapiRequestGeneratorFactory
    {
        public IFapiRequestGenerator Create()
        {
            return FapiRequestGenerator.Create(new FapiRequestBuilder());
        }
    }
}
