/*
 * Maps a device data-logging readout onto LongTermActivity by copying the six mobility class
 * values and the step counter.
 */
using Component.Wellbeing.Contracts.Models;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Utils
{
    public static class DataLoggingWellbeingDtoExtensions
    {
        /// <summary>
        /// A null step counter becomes 0, and WearingTime is not set, so it keeps its default.
        /// </summary>
        public static LongTermActivity ToLongTermActivity(this DataLoggingWellbeingDto dto)
            => new LongTermActivity
            {
                Motionless = dto.MobilityClassMotionless,
                Relaxing = dto.MobilityClassRelaxing,
                LessActive = dto.MobilityClassLessActive,
                MoreActive = dto.MobilityClassMoreActive,
                Sports = dto.MobilityClassSports,
                StrenuousSports = dto.MobilityClassStrenuousSports,
                Steps = dto.StepCounter.GetValueOrDefault()
            };
    }
}
