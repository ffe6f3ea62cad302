/*
 * Extension methods that shift the three timestamps of FitbitPackage objects through the injected
 * IDateTimeConverter. ToUtc converts from the machine's local zone to UTC, and FromUtc converts
 * from UTC into a given device zone. Both methods edit the packages in place and return them.
 */
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Services;

namespace Component.Wellbeing.Data.Processing.Utils
{
    public static class TimeZoneConverter
    {
        /// <summary>
        /// The source zone is TimeZoneInfo.Local, the machine's zone, and the same package instance
        /// that was passed in is modified and returned.
        /// </summary>
        public static FitbitPackage ToUtc(this FitbitPackage fitbitPackage, IDateTimeConverter dateTimeConverter)
        {
            fitbitPackage.EstimatedTimestampMax =
                dateTimeConverter.ConvertTimeToUtc(fitbitPackage.EstimatedTimestampMax, TimeZoneInfo.Local);
            fitbitPackage.EstimatedTimestampMin =
                dateTimeConverter.ConvertTimeToUtc(fitbitPackage.EstimatedTimestampMin, TimeZoneInfo.Local);
            fitbitPackage.FetchTime = dateTimeConverter.ConvertTimeToUtc(fitbitPackage.FetchTime, TimeZoneInfo.Local);

            return fitbitPackage;
        }

        public static IEnumerable<FitbitPackage> FromUtc(this IEnumerable<FitbitPackage> fitbitPackages,
            TimeZoneInfo deviceTimeZone, IDateTimeConverter dateTimeConverter)
        {
            // ToList enumerates the source once and copies only the references, so the caller's
            // package objects are themselves changed and the returned list holds those same edited
            // objects.
            var convertedFitbitPackages = fitbitPackages.ToList();
            
            foreach (var fitbitPackage in convertedFitbitPackages)
            {
                fitbitPackage.EstimatedTimestampMax = dateTimeConverter.ConvertTimeFromUtc(fitbitPackage.EstimatedTimestampMax, deviceTimeZone);
                fitbitPackage.EstimatedTimestampMin = dateTimeConverter.ConvertTimeFromUtc(fitbitPackage.EstimatedTimestampMin, deviceTimeZone);
                fitbitPackage.FetchTime = dateTimeConverter.ConvertTimeFromUtc(fitbitPackage.FetchTime, deviceTimeZone);
            }

            return convertedFitbitPackages;
        }
    }
}
