// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// The gains of the four equalizer bands, low to high.
    /// </summary>
    public class EqualizerBands
    {
        public EqualizerBands(int band1, int band2, int band3, int band4)
        {
            Band1 = band1;
            Band2 = band2;
            Band3 = band3;
            Band4 = band4;
        }

        public int Band1 { get; }

        public int Band2 { get; }

        public int Band3 { get; }

        public int Band4 { get; }
    }
}
