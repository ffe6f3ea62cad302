/*
 * Exposes the current acoustic hearing system, plus a change event whose args pair the old and new
 * systems.
 */
using RENBEVIA.Foundation.Acoustic.Abstractions;

namespace Component.HearingAidConnection.Abstractions
{
    public interface IArcHearingSystemProvider
    {
        IHearingSystem ArcHearingSystem { get; }
        event EventHandler<ArcHearingSystemChangedEventArgs> ArcHearingSystemChanged;
    }
}
