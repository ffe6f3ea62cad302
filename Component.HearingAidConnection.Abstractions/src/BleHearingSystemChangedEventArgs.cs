/*
 * Same shape as the acoustic variant, but IHearingSystem here is the Bluetooth namespace's type,
 * raised through BleHearingSystemChanged.
 */
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidConnection.Abstractions
{
    public class BleHearingSystemChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both arguments are stored as given, without null checks.
        /// </summary>
        public BleHearingSystemChangedEventArgs(IHearingSystem oldHearingSystem, IHearingSystem newHearingSystem)
        {
            OldHearingSystem = oldHearingSystem;
            NewHearingSystem = newHearingSystem;
        }

        public IHearingSystem OldHearingSystem { get; }
        public IHearingSystem NewHearingSystem { get; }
    }
}
