/*
 * Holds one wearing-time record: a counter plus its recording time, UTC offset, device
 * manufacturer, model and serial number.
 */
namespace Component.HaDataProvider.Models
{
    public class WearingTimeData
    {
        public string RecordingTime { get; set; }

        public string HearingDeviceManufacturer { get; set; }

        public string HearingDeviceModel { get; set; }

        public int WearingTimeCounter { get; set; }

        public string SerialNumber { get; set; }

        public string UtcOffset { get; set; }
    }
}
