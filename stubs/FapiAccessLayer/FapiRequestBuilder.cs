// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.Da.FapiFramework.Contracts;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer
{
    /// <summary>
    /// Holds the data items of a request grouped by service, in the order they were added.
    /// </summary>
    public class FapiRequestBuilder
    {
        private readonly FapiRequest _request = new();

        /// <summary>
        /// Access mode given to items added from now on.
        /// </summary>
        public FapiAccessMode Mode { get; set; }

        /// <summary>
        /// The request with every item added so far.
        /// </summary>
        public FapiRequest Build() => _request;

        /// <summary>
        /// Adds an access to the parameter of the service, in the current mode; with a program, the access is to the
        /// parameter in that hearing program; with a value, the value is written.
        /// </summary>
        public void Add(int service, string identifier, int? program = null, FapiValue value = null)
        {
            if (!_request.Data.TryGetValue(service, out var dataSet))
            {
                dataSet = new FapiDataSet();
                _request.Data[service] = dataSet;
            }

            var identity = program.HasValue ? new FapiProgramIdentity { Program = program.Value } : new FapiIdentity();
            identity.Service = service;
            identity.Identifier = identifier;
            identity.Mode = Mode;
            dataSet.Data.Add(new FapiRequestData { Identity = identity, Value = value });
        }
    }
}
