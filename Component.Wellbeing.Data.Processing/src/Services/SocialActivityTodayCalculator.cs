using Component.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Models;
using Component.Wellbeing.Data.Processing.Utils;

namespace Component.Wellbeing.Data.Processing.Services;

/// <summary>
/// Social activity of one period: the mean of its PScrNumMaxVal highest minute scores, once the
/// period holds at least PScrNumMinDur scored minutes.
/// </summary>
public static class SocialActivityTodayCalculator
{
    /// <summary>
    /// The record of the minutes from start (inclusive) to end (exclusive); LevelRaw stays null
    /// when there are too few of them.
    /// </summary>
    public static ActivityRecord CreateActivityRecordForOneDay(DateTime start, DateTime end,
        IDictionary<DateTime, IList<SocialActivity>> activitiesPerDay, IDateTimeProvider dateTimeProvider)
    {
        var activityRecord = new ActivityRecord
        {
            PeriodStart = start,
            PeriodEnd = end
        };
        var scores = activitiesPerDay
            .Where(day => day.Key >= start.Date && day.Key < end)
            .SelectMany(day => day.Value)
            .Where(activity => activity.EstimatedTimestampMin >= start && activity.EstimatedTimestampMin < end)
            .Select(activity => activity.SpeechActivityScore)
            .ToList();

        if (scores.Count < SocialActivityConfiguration.PScrNumMinDur)
        {
            return activityRecord;
        }

        activityRecord.LevelRaw = (int)scores
            .OrderByDescending(score => score)
            .Take(SocialActivityConfiguration.PScrNumMaxVal)
            .Average();
        activityRecord.Level = RawLevelToSocialActivityLevelMapper.Map(activityRecord.LevelRaw);
        return activityRecord;
    }

    /// <summary>
    /// Records for midnight to noon, noon to 18:00 and 18:00 to midnight of today.
    /// </summary>
    public static IEnumerable<ActivityRecord> ComputeActivityForThreeTimesOfADay(List<SocialActivity> activitiesOfToday,
        IDateTimeProvider dateTimeProvider, DateTime today)
    {
        var activitiesPerDay = new Dictionary<DateTime, IList<SocialActivity>> { { today, activitiesOfToday } };
        var bounds = new[] { today, today.AddHours(12), today.AddHours(18), today.AddDays(1) };
        for (var i = 0; i < bounds.Length - 1; i++)
        {
            yield return CreateActivityRecordForOneDay(bounds[i], bounds[i + 1], activitiesPerDay, dateTimeProvider);
        }
    }
}
