/*
 * Turns a computed MissingActivity into synthetic FitbitPackages spread across the missed period.
 * When activity was missed and the period has positive length, it first stores the oldest known
 * operation counter, packet guid and fetch time in fields. It then expands each class amount into
 * one entry per unit, shuffles the entries, and places one package per entry at evenly spaced
 * minutes. A final pass assigns cumulative step counters so that the packages together carry every
 * missing step.
 */
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Models;
using System.Security.Cryptography;

namespace Component.Wellbeing.Data.Processing.Services.MissingActivityHandling;

public class MissingActivityDistributor : IMissingActivityDistributor
{
    /// <summary>
    /// Per-call state set in GetDistributedPackages and copied into every package by AddPackages,
    /// so these fields must be assigned before AddPackages runs.
    /// </summary>
    private int _otc;
    private DateTime _fetchTime;
    private string _currentPacketGuid;

    public IEnumerable<FitbitPackage> GetDistributedPackages(MissingActivity missingActivity, AggregatedActivityInfo aggregatedActivityInfo)
    {
        var distributedPackageList = new List<FitbitPackage>();
        // Nothing is produced for a null result, for a missed wearing time of zero, or for a
        // missed period whose end is not after its start; the list is then empty.
        if (ActivityIsMissing(missingActivity) && TimeSpanForMissingActivityIsAvailable(missingActivity))
        {
            _otc = aggregatedActivityInfo.MinOtc;
            _currentPacketGuid = aggregatedActivityInfo.OldestPacketGuid;
            _fetchTime = aggregatedActivityInfo.EarliestFetchTime;
            var allActivities = LongTermActivityToMobilityList(missingActivity.MissedActivity);
            var randomizedActivityList = RandomizeActivities(allActivities);
            var timeSpan = missingActivity.MissedPeriodEnd - missingActivity.MissedPeriodStart;
            // Spacing example: a 65-minute period with WearingTime 10 gives 55 available minutes,
            // gap floor(5.5) = 5 and 5 ignored minutes. The start moves forward 5 minutes, and
            // packages fall every gap + 1 = 6 minutes, the last at minute 59.
            var availableTime = (timeSpan.TotalMinutes - missingActivity.MissedActivity.WearingTime);
            var gap = (int)Math.Floor(availableTime / missingActivity.MissedActivity.WearingTime);
            var ignoredTime = availableTime % missingActivity.MissedActivity.WearingTime;
            // Mutates the caller's MissingActivity: MissedPeriodStart is pushed forward by the
            // leftover minutes.
            missingActivity.MissedPeriodStart = missingActivity.MissedPeriodStart.AddMinutes(ignoredTime);

            AddPackages(distributedPackageList, randomizedActivityList, missingActivity.MissedPeriodStart, gap);
            EnsureAllStepsAreDistributed(missingActivity, distributedPackageList);
        }

        return distributedPackageList;
    }

    private bool ActivityIsMissing(MissingActivity missingActivity)
    {
        return missingActivity != null && missingActivity.MissedActivity.WearingTime != 0;
    }

    private bool TimeSpanForMissingActivityIsAvailable(MissingActivity missingActivity)
    {
        return (missingActivity.MissedPeriodEnd - missingActivity.MissedPeriodStart).TotalMinutes > 0;
    }

    /// <summary>
    /// Splits Steps evenly and gives the remainder to the last packages: 23 steps over 5 packages
    /// gives shares of 4, 4, 5, 5, 5. At least one package is required, since otherwise the
    /// divisions by Count throw.
    /// </summary>
    private static void EnsureAllStepsAreDistributed(MissingActivity missingActivity, List<FitbitPackage> distributedPackageList)
    {
        var missingSteps = (int)missingActivity.MissedActivity.Steps;
        //increment each packet by at least this many steps to meet the goal
        int incrementStepsByAmount = missingSteps / distributedPackageList.Count;
        //this many packets should be incremented by one more
        int incrementByAmountMore = missingSteps % distributedPackageList.Count;
        //build distribution array
        IEnumerable<int> distributionArray = Enumerable.Repeat(incrementStepsByAmount, distributedPackageList.Count - incrementByAmountMore)
            .Concat(Enumerable.Repeat(incrementStepsByAmount + 1, incrementByAmountMore)).ToList();
        var stepCounter = missingActivity.LastKnownStepCount;
        for (int i = 0; i < distributedPackageList.Count; i++)
        {
            var package = distributedPackageList[i];
            // Each counter is the baseline plus every share so far. With a baseline of 1000 the
            // example gives 1004, 1008, 1013, 1018, 1023, ending at LastKnownStepCount plus Steps.
            stepCounter += (uint)distributionArray.ElementAt(i);
            package.StepCounter = stepCounter;
        }
    }

    /// <summary>
    /// Package i sits at startTime + i * (gap + 1) minutes. Its min and max timestamps are equal,
    /// Order is 1-based, and StepCounter stays 0 until EnsureAllStepsAreDistributed fills it.
    /// </summary>
    private void AddPackages(List<FitbitPackage> distributedPackageList, List<MobilityClass> activities, DateTime startTime, int gap)
    {
        if (activities.Count == 0)
            return;
        for (int i = 0; i < activities.Count; i++)
        {
            var estimatedTimestamp = startTime.AddMinutes(i * gap + i);
            distributedPackageList.Add(new FitbitPackage
            {
                Guid = Guid.NewGuid().ToString(),
                MobilityClass = (uint)activities[i],
                Estimated = true,
                Artificial = true,
                EstimatedTimestampMin = estimatedTimestamp,
                EstimatedTimestampMax = estimatedTimestamp,
                FetchTime = _fetchTime,
                Order = i + 1,
                OperationTimeCounter = _otc,
                StepCounter = 0,
                PacketGuid = _currentPacketGuid,
                PackageNumber = 1 /*always 1 per packet for now*/
            });
        }
    }

    /// <summary>
    /// One entry per unit of each class, in a fixed class order; each count is cast to int.
    /// </summary>
    private List<MobilityClass> LongTermActivityToMobilityList(LongTermActivity longTermActivity)
    {
        var result = new List<MobilityClass>();
        result.AddRange(Enumerable.Repeat(MobilityClass.Motionless, (int)longTermActivity.Motionless));
        result.AddRange(Enumerable.Repeat(MobilityClass.Relaxing, (int)longTermActivity.Relaxing));
        result.AddRange(Enumerable.Repeat(MobilityClass.LessActive, (int)longTermActivity.LessActive));
        result.AddRange(Enumerable.Repeat(MobilityClass.MoreActive, (int)longTermActivity.MoreActive));
        result.AddRange(Enumerable.Repeat(MobilityClass.Sports, (int)longTermActivity.Sports));
        result.AddRange(Enumerable.Repeat(MobilityClass.StrenuousSports, (int)longTermActivity.StrenuousSports));
        return result;
    }

    private List<MobilityClass> RandomizeActivities(List<MobilityClass> activities)
    {
        // OrderBy evaluates the random key once per element, which turns the sort into a shuffle.
        // Each key is a full-range int from a cryptographic generator.
        return activities.OrderBy(x => GetRandomNumber()).ToList();
    }

    /// <summary>
    /// Creates and disposes a generator on each call and reads four random bytes as a signed Int32,
    /// so negative keys occur.
    /// </summary>
    private int GetRandomNumber()
    {
        var value = 0;
        using (var rand = RandomNumberGenerator.Create())
        {
            byte[] data = new byte[4];
            rand.GetBytes(data);
            value = BitConverter.ToInt32(data, 0);
        }

        return value;
    }
}
