// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// A TV streamer bonded with a hearing instrument.
    /// </summary>
    public class TvStreamer
    {
        /// <summary>
        /// Creates the streamer of that name.
        /// </summary>
        public TvStreamer(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Name of the streamer.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The streamer's name.
        /// </summary>
        public override string ToString() => Name;
    }
}
