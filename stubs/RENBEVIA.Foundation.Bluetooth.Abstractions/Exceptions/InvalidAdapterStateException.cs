// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Exceptions
{
    /// <summary>
    /// Thrown when the Bluetooth adapter cannot tell its state.
    /// </summary>
    public class InvalidAdapterStateException : BluetoothException
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public InvalidAdapterStateException(string message)
            : base(message)
        {
        }
    }
}
