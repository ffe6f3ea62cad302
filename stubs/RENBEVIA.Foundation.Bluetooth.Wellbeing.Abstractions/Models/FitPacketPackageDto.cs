// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models
{
    /// <summary>
    /// One minute of data logging.
    /// </summary>
    public class FitPacketPackageDto
    {
        public uint OwnVoice { get; set; }
        public uint Class1 { get; set; }
        public uint Class2 { get; set; }
        public uint Class3 { get; set; }
        public uint Class4 { get; set; }
        public uint Class5 { get; set; }
        public uint Class6 { get; set; }
        public int LevelMax { get; set; }
        public int LevelMean { get; set; }
        public uint WindActivity { get; set; }
        public uint Classes { get; set; }

        /// <summary>
        /// Mobility class number, 1 (motionless) to 6 (strenuous sports).
        /// </summary>
        public uint MobilityClass { get; set; }

        public uint Hp { get; set; }
        public uint Levels { get; set; }

        /// <summary>
        /// Cumulative step counter; null without a step counter.
        /// </summary>
        public uint? StepCounter { get; set; }
    }
}
