// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.Abstractions;

namespace FapiAccessLayer
{
    /// <summary>
    /// Request generator on a request builder.
    /// </summary>
    public class FapiRequestGenerator : IFapiRequestGenerator
    {
        private readonly FapiRequestBuilder _builder;

        private FapiRequestGenerator(FapiRequestBuilder builder)
        {
            _builder = builder;
        }

        /// <summary>
        /// A generator that adds to the given builder.
        /// </summary>
        public static IFapiRequestGenerator Create(FapiRequestBuilder builder) => new FapiRequestGenerator(builder);

        /// <inheritdoc />
        public IFapiRequestGenerator AsPermanentSetting()
        {
            _builder.Mode = FapiAccessMode.Permanent;
            return this;
        }

        /// <inheritdoc />
        public IFapiRequestGenerator AsReadOnlySetting()
        {
            _builder.Mode = FapiAccessMode.ReadOnly;
            return this;
        }

        /// <inheritdoc />
        public T SelectService<T>() where T : ServiceCommunication => (T)Activator.CreateInstance(typeof(T), _builder);

        /// <inheritdoc />
        public FapiRequest SerializeFapiCommunicationRequest() => _builder.Build();
    }
}
