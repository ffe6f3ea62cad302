/*
 * Converts DateTime values to UTC from a source zone, and from UTC into a destination zone.
 */
namespace Component.Wellbeing.Data.Processing.Services;

public interface IDateTimeConverter
{
    DateTime ConvertTimeToUtc(DateTime dateTime, TimeZoneInfo sourceTimeZone);
    DateTime ConvertTimeFromUtc(DateTime dateTime, TimeZoneInfo destinationTimeZone);
}
