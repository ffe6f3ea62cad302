// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Exceptions
{
    /// <summary>
    /// Base of the Bluetooth errors.
    /// </summary>
    public class BluetoothException : Exception
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public BluetoothException(string message)
            : base(message)
        {
        }
    }
}
