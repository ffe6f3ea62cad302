// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models
{
    /// <summary>
    /// Lifetime minutes per mobility class and the step counter.
    /// </summary>
    public class DataLoggingWellbeingDto
    {
        public uint MobilityClassMotionless { get; set; }
        public uint MobilityClassRelaxing { get; set; }
        public uint MobilityClassLessActive { get; set; }
        public uint MobilityClassMoreActive { get; set; }
        public uint MobilityClassSports { get; set; }
        public uint MobilityClassStrenuousSports { get; set; }
        public uint? StepCounter { get; set; }
    }
}
