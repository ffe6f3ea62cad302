/*
 * Message-only exception type that adds no members beyond the base Exception.
 */
namespace Component.HearingAidConnection.Abstractions
{
    public class BluetoothNotConnectedException : Exception
    {
        public BluetoothNotConnectedException(string message) : base(message) { }
    }
}
