// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using System.Runtime.CompilerServices;

namespace FapiAccessLayer
{
    /// <summary>
    /// The parameters of one service version that a request accesses.
    /// </summary>
    public abstract class ServiceCommunication
    {
        private readonly FapiRequestBuilder _builder;
        private readonly int _serviceId;

        protected ServiceCommunication(FapiRequestBuilder builder, int serviceId)
        {
            _builder = builder;
            _serviceId = serviceId;
        }

        /// <summary>
        /// Adds the parameter named by the calling Get method (its name without "Get").
        /// </summary>
        protected void Access([CallerMemberName] string getMethodName = null) =>
            _builder.Add(_serviceId, getMethodName.Substring("Get".Length));
    }
}
