// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer
{
    /// <summary>
    /// A read parameter and the value the device answered for it, if any.
    /// </summary>
    public abstract class ReadOnlyParameterAccessor
    {
        protected ReadOnlyParameterAccessor(string identifier, FapiValue answer)
        {
            Identifier = identifier;
            Answer = answer;
        }

        /// <summary>
        /// The parameter's name.
        /// </summary>
        protected string Identifier { get; }

        /// <summary>
        /// The answered value; null when the device answered none.
        /// </summary>
        protected FapiValue Answer { get; }
    }
}
