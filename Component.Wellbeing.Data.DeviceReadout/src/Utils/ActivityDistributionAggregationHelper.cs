/*
 * Summarizes device readouts fetched after a cutoff into one AggregatedActivityInfo: the number of
 * packages in each of the six mobility classes, the lowest and highest step counter and operation
 * time, and the earliest fetch time. One overload takes persisted packets and flattens their
 * nested packages. The other takes a flat package list. Both filter first and pass the filtered
 * list to the per-class counters. When nothing passes the filter, counts and ranges are 0 and the
 * fetch time is DateTime.MinValue.
 */
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.DeviceReadout.Models;
using Component.Wellbeing.Data.Processing.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Utils
{
    public class ActivityDistributionAggregationHelper
    {
        public AggregatedActivityInfo GetAggregatedActivityInfo(List<FitPacketPersistenceDto> packets, DateTime since)
        {
            // The comparison is strict, so a packet fetched exactly at since is left out.
            var filteredPackets = packets.Where(p => p.FetchTime > since).ToList();

            // Each of the six classes gets an entry, even with a count of 0, so callers can index
            // KnownMobility by any of them. This nested initializer adds to the dictionary the
            // property already holds rather than assigning a new one.
            var activityInfo = new AggregatedActivityInfo
            {
                KnownMobility =
                {
                    { MobilityClass.Motionless, NewActivityForMobilityClass(filteredPackets, MobilityClass.Motionless) },
                    { MobilityClass.Relaxing, NewActivityForMobilityClass(filteredPackets, MobilityClass.Relaxing) },
                    { MobilityClass.LessActive, NewActivityForMobilityClass(filteredPackets, MobilityClass.LessActive) },
                    { MobilityClass.MoreActive, NewActivityForMobilityClass(filteredPackets, MobilityClass.MoreActive) },
                    { MobilityClass.Sports, NewActivityForMobilityClass(filteredPackets, MobilityClass.Sports) },
                    { MobilityClass.StrenuousSports, NewActivityForMobilityClass(filteredPackets, MobilityClass.StrenuousSports) }
                }
            };

            // Step counters come from the nested packages, while operation time and fetch time
            // below are read from the outer packets.
            var allFitPacketPackagesDto = filteredPackets
                .SelectMany(p => p.FitPacket.FitPackages).ToList();

            // Min and Max over nullable counters skip nulls: for 120, null and 340 the range is
            // 120 to 340. If every counter is null, the result falls back to 0.
            activityInfo.MinStepCount = (uint)(allFitPacketPackagesDto.Any() ? (int)allFitPacketPackagesDto.Min(pkg => pkg.StepCounter).GetValueOrDefault() : 0);
            activityInfo.MaxStepCount = (uint)(allFitPacketPackagesDto.Any() ? (int)allFitPacketPackagesDto.Max(pkg => pkg.StepCounter).GetValueOrDefault() : 0);

            // The Any check keeps an empty filter result out of Min and Max and yields 0 instead.
            activityInfo.MinOtc = filteredPackets.Any() ? filteredPackets.Min(p => p.OperationTime) : 0;
            activityInfo.MaxOtc = filteredPackets.Any() ? filteredPackets.Max(p => p.OperationTime) : 0;
            activityInfo.EarliestFetchTime = filteredPackets.Any() ? filteredPackets.Min(p => p.FetchTime) : DateTime.MinValue;

            return activityInfo;
        }

        /// <summary>
        /// Here step counter, operation time and fetch time all come from the same package objects,
        /// with the same empty-input defaults as the overload above.
        /// </summary>
        public AggregatedActivityInfo GetAggregatedActivityInfo(List<FitbitPackage> packages, DateTime since)
        {
            var filteredPackages = packages.Where(p => p.FetchTime > since).ToList();

            var activityInfo = new AggregatedActivityInfo
            {
                KnownMobility =
                {
                    { MobilityClass.Motionless, NewActivityForMobilityClass(filteredPackages, MobilityClass.Motionless) },
                    { MobilityClass.Relaxing, NewActivityForMobilityClass(filteredPackages, MobilityClass.Relaxing) },
                    { MobilityClass.LessActive, NewActivityForMobilityClass(filteredPackages, MobilityClass.LessActive) },
                    { MobilityClass.MoreActive, NewActivityForMobilityClass(filteredPackages, MobilityClass.MoreActive) },
                    { MobilityClass.Sports, NewActivityForMobilityClass(filteredPackages, MobilityClass.Sports) },
                    { MobilityClass.StrenuousSports, NewActivityForMobilityClass(filteredPackages, MobilityClass.StrenuousSports) }
                },
                MinStepCount = (filteredPackages.Any() ? filteredPackages.Min(pkg => pkg.StepCounter) : 0).GetValueOrDefault(),
                MaxStepCount = (filteredPackages.Any() ? filteredPackages.Max(pkg => pkg.StepCounter) : 0).GetValueOrDefault(),
                MinOtc = filteredPackages.Any() ? filteredPackages.Min(p => p.OperationTimeCounter) : 0,
                MaxOtc = filteredPackages.Any() ? filteredPackages.Max(p => p.OperationTimeCounter) : 0,
                EarliestFetchTime = filteredPackages.Any() ? filteredPackages.Min(p => p.FetchTime) : DateTime.MinValue
            };
            return activityInfo;
        }

        /// <summary>
        /// Compares numeric values after casting, so a package matches when its mobility class
        /// number equals the enum's integer value; five matching packages give 5.
        /// </summary>
        private int NewActivityForMobilityClass(List<FitPacketPersistenceDto> packets, MobilityClass mobilityClass)
        {
            return packets.SelectMany(p => p.FitPacket.FitPackages)
                .Count(p => (long)p.MobilityClass == (int)mobilityClass);
        }

        private int NewActivityForMobilityClass(List<FitbitPackage> packets, MobilityClass mobilityClass)
        {
            return packets.Count(p => (long)p.MobilityClass == (int)mobilityClass);
        }
    }
}
