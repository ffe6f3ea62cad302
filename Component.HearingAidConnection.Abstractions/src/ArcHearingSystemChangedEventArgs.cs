/*
 * Carries the acoustic hearing system being replaced and its replacement for
 * ArcHearingSystemChanged; both values are fixed at construction.
 */
using RENBEVIA.Foundation.Acoustic.Abstractions;

namespace Component.HearingAidConnection.Abstractions
{
    public class ArcHearingSystemChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both arguments are stored as given, without null checks.
        /// </summary>
        public ArcHearingSystemChangedEventArgs(IHearingSystem oldHearingSystem, IHearingSystem newHearingSystem)
        {
            OldHearingSystem = oldHearingSystem;
            NewHearingSystem = newHearingSystem;
        }

        public IHearingSystem OldHearingSystem { get; }
        public IHearingSystem NewHearingSystem { get; }
    }
}
