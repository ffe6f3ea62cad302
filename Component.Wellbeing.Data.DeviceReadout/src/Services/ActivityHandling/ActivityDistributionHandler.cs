/*
 * Turns read-out packets into per-minute FitbitPackage records with estimated timestamps, and adds
 * synthetic packages for missing activity when the long-term handling result allows it.
 * GetDistributedActivity drives the flow. Packets that directly continue the last stored package
 * are timestamped minute by minute after it. The remaining packets are spread over a period
 * supplied by the time provider, and missing activity is calculated and distributed separately
 * before both lists are merged. Along the way it writes the last known step count to configuration
 * and reads the previous estimation date and the estimation gap from it.
 */
using Component.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.DeviceReadout.Models;
using Component.Wellbeing.Data.DeviceReadout.Utils;
using Component.Wellbeing.Data.Processing.Models;
using Component.Wellbeing.Data.Processing.Services;
using Component.Wellbeing.Data.Processing.Services.MissingActivityHandling;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Services.ActivityHandling;

/// <summary>
/// Implements <see cref="IActivityDistributionHandler"/>. Distributes activity packages, including calculating and
/// distributing missing activity packages, if MissingActivity data is calculated.
/// </summary>
public class ActivityDistributionHandler : IActivityDistributionHandler
{
    private readonly IMissingActivityCalculator _missingActivityCalculator;
    private readonly IMissingActivityDistributor _missingActivityDistributor;
    private readonly IActivityDistributionTimeProvider _activityDistributionTimeProvider;
    /// <summary>
    /// Only read here, through GetLastPackage; nothing in this class saves packages.
    /// </summary>
    private readonly IFitbitPackageRepository _fitBitRepository;
    private readonly IConfigurationService _configurationService;
    private readonly ActivityDistributionAggregationHelper _activityDistributionAggregationHelper;
    private readonly ActivityDistributionCustomLogger _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="ActivityDistributionHandler"/> class.
    /// </summary>
    public ActivityDistributionHandler(
        IMissingActivityCalculator missingActivityCalculator,
        IMissingActivityDistributor missingActivityDistributor,
        IActivityDistributionTimeProvider activityDistributionTimeProvider,
        IFitbitPackageRepository fitBitRepository,
        IConfigurationService configurationService,
        ActivityDistributionAggregationHelper activityDistributionAggregationHelper,
        ActivityDistributionCustomLogger activityDistributionCustomLogger)
    {
        _missingActivityCalculator = missingActivityCalculator;
        _missingActivityDistributor = missingActivityDistributor;
        _activityDistributionTimeProvider = activityDistributionTimeProvider;
        _fitBitRepository = fitBitRepository;
        _configurationService = configurationService;
        _activityDistributionAggregationHelper = activityDistributionAggregationHelper;
        _logger = activityDistributionCustomLogger;
    }

    /// <summary>
    /// Returns the continuation packages, the distributed read-out packages and any synthetic
    /// missing-activity packages as one list; nothing is persisted here.
    /// </summary>
    public async Task<List<FitbitPackage>> GetDistributedActivity(
        List<FitPacketPersistenceDto> readOutPackets,
        LongTermHandlingResult longTermDataHandlingResult,
        ReadoutMetaData readoutMetaData)
    {
        // Must run first: it decides which packets continue the stored data and moves the start of
        // the distribution period past them, and every later step works on packetsToDistribute
        // rather than on all read-out packets.
        var (distributedSubsequentPackets, adjustedDistributionPeriod, packetsToDistribute) =
            await DistributeSubsequentPackets(readOutPackets, readoutMetaData);

        // Runs before anything is saved, so its repository fallback still sees the previously
        // stored last package.
        await UpdateLastKnownStepCount(distributedSubsequentPackets);

        // Missing activity is calculated from the aggregate of everything read out, while the
        // synthetic distribution uses only the aggregate of the packets being spread over time.
        var aggregatedActivityInfo = await GetAggregatedActivityInfo(readOutPackets);
        var aggregatedActivityInfoFromDistributedPackets = await GetAggregatedActivityInfo(packetsToDistribute);

        var missingActivity = await CalculateMissingActivity(aggregatedActivityInfo, longTermDataHandlingResult);

        var activityDistributionPeriods =
            GetActivityDistributionPeriods(packetsToDistribute, missingActivity, adjustedDistributionPeriod);

        // Uses the missing-activity part of the periods; the recorded part goes to the read-out
        // distribution below.
        var distributedMissedActivityPackages = DistributeMissingActivityPackages(missingActivity,
            aggregatedActivityInfoFromDistributedPackets, activityDistributionPeriods.MissingActivityDistributionTimePeriod);
        // Passed to the time provider's average gap calculation together with the recorded period.
        var numberOfAlreadyDistributedPackages = distributedSubsequentPackets.Count;

        var distributedReadOutPackets = await DistributeReadoutActivityPackages(packetsToDistribute,
            numberOfAlreadyDistributedPackages, activityDistributionPeriods.RecordedActivityDistributionTimePeriod);

        // Continuation packages come first, followed by the distributed read-out packages.
        var allDistributedPackages = distributedSubsequentPackets.Concat(distributedReadOutPackets).ToList();

        _logger.LogNumberOfEstimatedPackages(distributedReadOutPackets);

        return MergeReadOutAndSyntheticPackets(allDistributedPackages, distributedMissedActivityPackages);
    }

    /// <summary>
    /// Takes the highest StepCounter among continuation packages; Max over nullable values skips
    /// nulls and yields null if all are null, in which case the last stored package's step counter
    /// is used. If both are null, the configuration is left unchanged.
    /// </summary>
    private async Task UpdateLastKnownStepCount(IReadOnlyCollection<FitbitPackage> distributedSubsequentPackets)
    {
        uint? lastStepCount = null;
        if (distributedSubsequentPackets.Any())
        {
            var maxStepCount = distributedSubsequentPackets.Max(x => x.StepCounter);
            if (maxStepCount != null)
            {
                lastStepCount = maxStepCount.Value;
            }
        }

        lastStepCount ??= (await _fitBitRepository.GetLastPackage(TimeZoneInfo.Local))?.StepCounter;

        if (lastStepCount != null)
        {
            await _configurationService.SetConfiguration(
                Component.Wellbeing.Data.Processing.ConfigurationKeys.LastKnownStepCount, lastStepCount.Value);
        }
    }

    /// <summary>
    /// With no stored package, no read-out packets, or an oldest read-out packet that doesn't
    /// directly follow the stored one, nothing is treated as continuation and the whole fetch
    /// window from PreviousFetchTimeStart to CurrentFetchTimeStart is used. Otherwise continuation
    /// packages start at the stored package's EstimatedTimestampMax and the window start moves one
    /// minute per package; e.g. 10:00 with three continuation packages gives 10:00, 10:01, 10:02
    /// and a period starting at 10:03.
    /// </summary>
    private async Task<(List<FitbitPackage> DistributedSubsequentPackets, TimePeriod AdjustedDistributionPeriod, List<FitPacketPersistenceDto> PacketsToDistribute)>
        DistributeSubsequentPackets(List<FitPacketPersistenceDto> readOutPackets, ReadoutMetaData readoutMetaData)
    {
        var lastSavedPacket = await _fitBitRepository.GetLastPackage(TimeZoneInfo.Local);

        if (lastSavedPacket is null || readOutPackets is null || !readOutPackets.Any())
        {
            return (
                [],
                new TimePeriod(readoutMetaData.PreviousFetchTimeStart, readoutMetaData.CurrentFetchTimeStart),
                readOutPackets);
        }

        // Sorted newest first so that Last() in the check below is the packet with the lowest
        // OperationTime.
        var sortedPackets = readOutPackets.OrderByDescending(p => p.OperationTime).ToList();
        var isSubsequentSection = OldestReadOutPacketIsSubsequentToLastSavedPacket(sortedPackets, lastSavedPacket);
        if (!isSubsequentSection)
        {
            return (
                [],
                new TimePeriod(readoutMetaData.PreviousFetchTimeStart, readoutMetaData.CurrentFetchTimeStart),
                readOutPackets);
        }

        var readoutPackageTimestamp = lastSavedPacket.EstimatedTimestampMax;
        // The split works on the original list, not on the sorted copy.
        var (subsequentPackets, packetsToDistribute) = SplitIntoSubsequentAndNonSubsequentPackets(readOutPackets);
        var fitbitPackages = MapToFitbitPackages(subsequentPackets, readoutPackageTimestamp);

        var adjustedDistributionPeriod = new TimePeriod(
            readoutPackageTimestamp.AddMinutes(fitbitPackages.Count),
            readoutMetaData.CurrentFetchTimeStart);

        return (fitbitPackages, adjustedDistributionPeriod, packetsToDistribute);
    }

    /// <summary>
    /// Checks if the oldest packet from the current readout is subsequent to the last saved Packet laying in the past.
    /// </summary>
    /// <param name="readOutPackets">Measurements from last readout</param>
    /// <param name="lastSavedFitbitPackage">Most recent Measurement stored in the database</param>
    /// <returns>True if the last package in the persisted data is subsequent to the requested data</returns>
    private bool OldestReadOutPacketIsSubsequentToLastSavedPacket(List<FitPacketPersistenceDto> readOutPackets,
        FitbitPackage lastSavedFitbitPackage)
    {
        // Both the operation time counter and the packet number must advance by exactly one; e.g.
        // a stored counter of 500 and package number 7 match only a read-out packet with
        // OperationTime 501 and PacketNumber 8.
        var otcDiff = readOutPackets.Last().OperationTime - lastSavedFitbitPackage.OperationTimeCounter;
        var packetNoDiff = readOutPackets.Last().PacketNumber - lastSavedFitbitPackage.PackageNumber;

        return otcDiff == 1 && packetNoDiff == 1;
    }

    private (List<FitPacketPersistenceDto> subsequentPackets, List<FitPacketPersistenceDto> packetsToDistribute)
        SplitIntoSubsequentAndNonSubsequentPackets(List<FitPacketPersistenceDto> readOutPackets)
    {
        // The cut is the OperationTime of the last packet in list order whose PacketNumber equals
        // PacketNumberForFirstPacket. Earlier times are continuation and the rest are distributed.
        // With no such packet the cut is int.MaxValue, so every packet counts as continuation and
        // none is left to distribute.
        var firstNotSubsequentPacketOtc = readOutPackets.LastOrDefault(p => p.PacketNumber == FitbitConstants.PacketNumberForFirstPacket)?.OperationTime ?? int.MaxValue;

        var subsequentPackets = readOutPackets.Where(p => p.OperationTime < firstNotSubsequentPacketOtc).ToList();
        var packetsToDistribute = readOutPackets.Where(p => p.OperationTime >= firstNotSubsequentPacketOtc).ToList();

        return (subsequentPackets, packetsToDistribute);
    }

    /// <summary>
    /// Walks the list from its last index to its first and numbers single packages with one running
    /// order across all packets. Because the same start is passed as min and max and
    /// CreateFitbitPackage adds order minus one minutes, min and max are equal and advance one
    /// minute per package.
    /// </summary>
    private List<FitbitPackage> MapToFitbitPackages(
        List<FitPacketPersistenceDto> subsequentPackets, DateTime distributionPeriodStart)
    {
        var result = new List<FitbitPackage>();
        int order = 1;
        for (int packagePosition = subsequentPackets.Count - 1; packagePosition >= 0; packagePosition--)
        {
            var fitbitPacketDto = subsequentPackets[packagePosition];
            var singlePackages = fitbitPacketDto.FitPacket.FitPackages.ToList();

            for (int i = 0; i < singlePackages.Count; i++)
            {
                var fitbitPackage = CreateFitbitPackage(
                    singlePackages[i], order, fitbitPacketDto, distributionPeriodStart, distributionPeriodStart, false);
                result.Add(fitbitPackage);
                order++;
            }
        }

        return result;
    }

    /// <summary>
    /// Calculated only when the long-term result neither asks for a reset nor reports a failed
    /// reset check; otherwise an empty MissingActivity is returned.
    /// </summary>
    private async Task<MissingActivity> CalculateMissingActivity(AggregatedActivityInfo readOutPackagesActivityInfo, LongTermHandlingResult longTermDataHandlingResult)
    {
        var missingActivity = new MissingActivity();
        if (!longTermDataHandlingResult.ShouldResetLongTermHandlingConfigs &&
            longTermDataHandlingResult.IsResetCheckSuccessful)
        {
            missingActivity = await _missingActivityCalculator.CalculateMissingActivity(readOutPackagesActivityInfo);
        }

        return missingActivity;
    }

    /// <summary>
    /// Both aggregates use the PreviousEstimationDate configuration value as the start of the
    /// estimation period.
    /// </summary>
    private async Task<AggregatedActivityInfo> GetAggregatedActivityInfo(List<FitPacketPersistenceDto> readOutPackets)
    {
        var estimationPeriodStart = await _configurationService
            .GetConfiguration<DateTime>(Component.Wellbeing.Contracts.ConfigurationKeys.PreviousEstimationDate);

        return _activityDistributionAggregationHelper
            .GetAggregatedActivityInfo(readOutPackets, estimationPeriodStart);
    }

    private ActivityDistributionPeriods GetActivityDistributionPeriods(List<FitPacketPersistenceDto> readOutPackets, MissingActivity missingActivity, TimePeriod overallDistributionTimePeriod)
    {
        return _activityDistributionTimeProvider
            .GetActivityDistributionPeriods(readOutPackets, missingActivity, overallDistributionTimePeriod);
    }


    /// <summary>
    /// An absent missing activity or zero missed wearing time yields no synthetic packages.
    /// Otherwise the passed MissingActivity is updated in place with the period bounds before the
    /// distributor is called, so the caller's object carries them afterwards.
    /// </summary>
    private List<FitbitPackage> DistributeMissingActivityPackages(MissingActivity missingActivity, AggregatedActivityInfo aggregatedActivityInfo, TimePeriod missingActivityDistributionTimeSpan)
    {
        if (missingActivity == null || missingActivity.MissedActivity.WearingTime == 0)
        {
            return [];
        }

        missingActivity.MissedPeriodStart = missingActivityDistributionTimeSpan.Start;
        missingActivity.MissedPeriodEnd = missingActivityDistributionTimeSpan.End;

        var distributedMissingActivityPackages = _missingActivityDistributor
            .GetDistributedPackages(missingActivity, aggregatedActivityInfo);

        _logger.LogTotalArtificialEstimatedPackages(distributedMissingActivityPackages);

        return distributedMissingActivityPackages.ToList();
    }

    /// <summary>
    /// Synthetic packages are appended after the read-out ones. Read-out packages sharing the
    /// highest synthetic OperationTimeCounter have their Order raised by the synthetic count; e.g.
    /// five synthetic packages with highest counter 700 turn read-out orders 1, 2, 3 at counter 700
    /// into 6, 7, 8.
    /// </summary>
    private List<FitbitPackage> MergeReadOutAndSyntheticPackets(List<FitbitPackage> distributedReadOutPackets, List<FitbitPackage> distributedMissedActivityPackages)
    {
        if (distributedMissedActivityPackages.Any())
        {
            var highestSavedOtc = distributedMissedActivityPackages.Max(p => p.OperationTimeCounter);
            distributedReadOutPackets = EnsureCorrectPackageOrder(distributedReadOutPackets, highestSavedOtc, distributedMissedActivityPackages.Count);

            distributedReadOutPackets.AddRange(distributedMissedActivityPackages);
        }

        return distributedReadOutPackets;
    }

    /// <summary>
    /// Mutates the matching packages in place and returns the same list instance.
    /// </summary>
    private List<FitbitPackage> EnsureCorrectPackageOrder(List<FitbitPackage> packetsToSave, int otcToCorrect,
        int packageOrderOffset)
    {
        packetsToSave.Where(p => p.OperationTimeCounter == otcToCorrect)
            .ToList()
            .ForEach(p =>
            {
                p.Order += packageOrderOffset;
            });

        return packetsToSave;
    }

    /// <summary>
    /// Each packet gets a time slot from the time provider. The provider is given the running
    /// offset (the number of packets handled so far), the first-packet counts still left and
    /// already handled, and the total packet count.
    /// </summary>
    private async Task<List<FitbitPackage>> DistributeReadoutActivityPackages(List<FitPacketPersistenceDto> packets, int numberOfAlreadyDistributedPackages, TimePeriod activityDistributionTimePeriod)
    {
        var fitbitPackages = new List<FitbitPackage>();
        var offset = 0;
        var estimationGapTimeSpan = await _configurationService
            .GetConfiguration<TimeSpan>(ConfigurationKeys.EstimationGapTimeSpan);
        // leftFitMinutes and fitMinutesDistributed count only packets whose PacketNumber is the
        // first-packet number, and each moves by one after such a packet is handled.
        var leftFitMinutes = packets.Count(p => p.PacketNumber == FitbitConstants.PacketNumberForFirstPacket);
        var fitMinutesDistributed = 0;
        var totalFitMinutes = packets.Count;
        var averageTimeGap = _activityDistributionTimeProvider.GetAverageTimeGap(packets,
            numberOfAlreadyDistributedPackages, activityDistributionTimePeriod);

        foreach (var fitbitPacketPersistenceDto in packets)
        {
            var singlePackages = fitbitPacketPersistenceDto.FitPacket.FitPackages.ToList();
            var fitPacketTimeStampEstimation = _activityDistributionTimeProvider.GetEstimatedPacketOccurence(
                new FitPacketOccurenceParameters(
                    activityDistributionTimePeriod.Start,
                    activityDistributionTimePeriod.End,
                    averageTimeGap,
                    new FitPacketReadoutProperties(
                        fitbitPacketPersistenceDto.LatestFitMinute,
                        offset,
                        leftFitMinutes,
                        fitMinutesDistributed,
                        totalFitMinutes)));

            var fitPacketTimeStampMin = fitPacketTimeStampEstimation.MinDateTime;
            // The slot is one minute wide, and single packages are shifted by order minus one; a
            // minimum of 12:00 with three packages gives 12:00–12:01, 12:01–12:02 and 12:02–12:03.
            var fitPacketTimeStampMax = fitPacketTimeStampEstimation.MinDateTime.AddMinutes(1);

            // Order restarts at 1 for every packet here, unlike the running order used for
            // continuation packages.
            for (var i = 0; i < singlePackages.Count; i++)
            {
                // The flag depends only on the packet's estimate, so all single packages of one
                // packet share it.
                var isEstimated = IsPackageEstimated(fitPacketTimeStampEstimation.PossibleOccurrenceTimeSpan,
                    estimationGapTimeSpan);
                var fitbitPackage = CreateFitbitPackage(
                    singlePackages[i], i + 1, fitbitPacketPersistenceDto,
                    fitPacketTimeStampMin, fitPacketTimeStampMax, isEstimated);
                fitbitPackages.Add(fitbitPackage);
            }

            offset += 1;
            if (fitbitPacketPersistenceDto.PacketNumber == FitbitConstants.PacketNumberForFirstPacket)
            {
                leftFitMinutes -= 1;
                fitMinutesDistributed += 1;
            }
        }

        return fitbitPackages;
    }

    private bool IsPackageEstimated(TimeSpan fitPacketOccurrenceEstimationSpan, TimeSpan timeSpanToMarkAPackageAsEstimated)
    {
        // Strictly greater: a span exactly equal to the configured gap is not marked as estimated.
        return fitPacketOccurrenceEstimationSpan.TotalMinutes > timeSpanToMarkAPackageAsEstimated.TotalMinutes;
    }

    /// <summary>
    /// A fresh Guid is generated per call and Artificial is always false. Timestamps are offset by
    /// order minus one minutes, so the package with order 1 sits exactly on the given min and max.
    /// </summary>
    private static FitbitPackage CreateFitbitPackage(
        FitPacketPackageDto fitPaketPackage, int order, FitPacketPersistenceDto fitbitPacketPersistenceDto,
        DateTime fitPacketTimeStampMin, DateTime fitPacketTimeStampMax, bool isEstimated)
    {
        return new FitbitPackage
        {
            Guid = Guid.NewGuid().ToString(),
            PacketGuid = fitbitPacketPersistenceDto.Guid,
            Order = order,
            OwnVoiceRaw = (int)fitPaketPackage.OwnVoice,
            Class1Raw = (int)fitPaketPackage.Class1,
            Class2Raw = (int)fitPaketPackage.Class2,
            Class3Raw = (int)fitPaketPackage.Class3,
            Class4Raw = (int)fitPaketPackage.Class4,
            Class5Raw = (int)fitPaketPackage.Class5,
            Class6Raw = (int)fitPaketPackage.Class6,
            LevelMax = fitPaketPackage.LevelMax,
            LevelMean = fitPaketPackage.LevelMean,
            WindActivity = fitPaketPackage.WindActivity,
            Classes = fitPaketPackage.Classes,
            MobilityClass = fitPaketPackage.MobilityClass,
            Hp = fitPaketPackage.Hp,
            Levels = fitPaketPackage.Levels,
            PackageNumber = (int)fitbitPacketPersistenceDto.FitPacket.PacketNumber,
            FetchTime = fitbitPacketPersistenceDto.FetchTime,
            OperationTimeCounter = fitbitPacketPersistenceDto.OperationTime,
            LatestFitMinute = (int)fitbitPacketPersistenceDto.LatestFitMinute,
            EstimatedTimestampMin = fitPacketTimeStampMin + TimeSpan.FromMinutes(order - 1),
            EstimatedTimestampMax = fitPacketTimeStampMax + TimeSpan.FromMinutes(order - 1),
            StepCounter = fitPaketPackage.StepCounter,
            Estimated = isEstimated,
            Artificial = false
        };
    }
}
