/*
 * Converts DateTime values between a given time zone and UTC by delegating to TimeZoneInfo,
 * exposed through IDateTimeConverter.
 */
namespace Component.Wellbeing.Data.Processing.Services;

public class DateTimeConverter : IDateTimeConverter
{
    public DateTime ConvertTimeToUtc(DateTime dateTime, TimeZoneInfo sourceTimeZone)
    {
        return TimeZoneInfo.ConvertTimeToUtc(dateTime, sourceTimeZone);
    }

    public DateTime ConvertTimeFromUtc(DateTime dateTime, TimeZoneInfo destinationTimeZone)
    {
        return TimeZoneInfo.ConvertTimeFromUtc(dateTime, destinationTimeZone);
    }
}
