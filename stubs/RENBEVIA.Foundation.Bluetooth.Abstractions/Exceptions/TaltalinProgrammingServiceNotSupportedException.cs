// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Exceptions
{
    /// <summary>
    /// Thrown when a hearing instrument has no programming service.
    /// </summary>
    public class TaltalinProgrammingServiceNotSupportedException : BluetoothException
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public TaltalinProgrammingServiceNotSupportedException(string message)
            : base(message)
        {
        }
    }
}
