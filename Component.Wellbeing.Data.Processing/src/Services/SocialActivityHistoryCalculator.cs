/*
 * Builds the socialization history from raw FitbitPackage data. The injected calculator first
 * reduces the packages to social activities per day, and that dictionary feeds every later step.
 * The result lists today's three time-of-day records first, followed by one averaged record per
 * period for the week, month and six-month views. Each average is the mean of the daily raw levels
 * over the days that have one.
 */
using Component.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Models;
using Component.Wellbeing.Data.Processing.Utils;
using NodaTime;

namespace Component.Wellbeing.Data.Processing.Services;

public class SocialActivityHistoryCalculator
{
	public static IEnumerable<HistoricActivity> CalculateHistoricActivities(
		IList<FitbitPackage> fitbitPackages,
		ISocialScoresCalculator socialScoresCalculator,
		IDateTimeProvider dateTimeProvider)
	{
		var activitiesPerDay = socialScoresCalculator.CalculateByDays(fitbitPackages);
		var activityHistory = new List<HistoricActivity>();
		activityHistory.AddRange(CalculateHistoricActivitiesForThreeTimesOfToday(activitiesPerDay, dateTimeProvider));
		activityHistory.AddRange(CalculateAverageHistoricActivities(HistoricPeriod.Week, activitiesPerDay, dateTimeProvider));
		activityHistory.AddRange(CalculateAverageHistoricActivities(HistoricPeriod.Month, activitiesPerDay, dateTimeProvider));
		activityHistory.AddRange(CalculateAverageHistoricActivities(HistoricPeriod.SixMonths, activitiesPerDay, dateTimeProvider));

		return activityHistory;
	}

	private static IEnumerable<HistoricActivity> CalculateHistoricActivitiesForThreeTimesOfToday(
		IDictionary<DateTime, IList<SocialActivity>> activitiesPerDay,
		IDateTimeProvider dateTimeProvider)
	{
		var activityForToday = new List<SocialActivity>();
		var today = dateTimeProvider.Now.Date;
		// A day without entries yields an empty list, so today's three records are still produced.
		if (activitiesPerDay.ContainsKey(today))
		{
			activityForToday = activitiesPerDay[today].ToList();
		}

		return SocialActivityTodayCalculator.ComputeActivityForThreeTimesOfADay(activityForToday, dateTimeProvider, today)
			.Select(activityRecord => new HistoricActivity
			{
				Activity = Activity.Socialization,
				HistoricPeriod = HistoricPeriod.Day,
				ActivityRecord = activityRecord
			})
			.ToList();
	}

	private static IEnumerable<HistoricActivity> CalculateAverageHistoricActivities(
		HistoricPeriod historicPeriod,
		IDictionary<DateTime, IList<SocialActivity>> activitiesPerDay,
		IDateTimeProvider dateTimeProvider)
	{
		var timeForHistoricPeriod = new HistoricPeriodIncrementor(historicPeriod, dateTimeProvider);
		// The incrementor supplies how many periods to produce and shifts PeriodStart and
		// PeriodEnd on each MoveNext; MoveNext runs after the yield, so the first record uses the
		// initial window.
		for (var i = 0; i < timeForHistoricPeriod.GetPeriodsCount(); i++)
		{
			var activityRecord = CreateAverageActivityRecordForMultipleDays(timeForHistoricPeriod.PeriodStart, timeForHistoricPeriod.PeriodEnd, activitiesPerDay, dateTimeProvider);
			var historicActivity = new HistoricActivity
			{
				HistoricPeriod = historicPeriod,
				Activity = Activity.Socialization,
				ActivityRecord = activityRecord
			};

			yield return historicActivity;
			timeForHistoricPeriod.MoveNext();
		}
	}

	private static ActivityRecord CreateAverageActivityRecordForMultipleDays(
		DateTime periodStart,
		DateTime periodEnd,
		IDictionary<DateTime, IList<SocialActivity>> activitiesPerDay,
		IDateTimeProvider dateTimeProvider
	)
	{
		var activityRecord = new ActivityRecord
		{
			PeriodStart = periodStart,
			PeriodEnd = periodEnd
		};
		var daysWithValidLevels = 0.0;
		var levelSum = 0.0;
		var tempStart = periodStart;
		// Walks the period one day at a time, covering each whole calendar day from midnight to
		// midnight regardless of the time part of periodStart.
		while (tempStart < periodEnd)
		{
			var localStart = LocalDateTime.FromDateTime(tempStart);
			var record = SocialActivityTodayCalculator.CreateActivityRecordForOneDay(localStart.Date.AtMidnight().ToDateTimeUnspecified(), localStart.Date.AtMidnight().ToDateTimeUnspecified().AddDays(1), activitiesPerDay, dateTimeProvider);
			// Days with no raw level are left out of both the sum and the count, so they do not
			// pull the average down.
			if (record.LevelRaw != null)
			{
				daysWithValidLevels++;
				levelSum += record.LevelRaw.Value;
			}

			tempStart = tempStart.AddDays(1);
		}

		// With no valid day, the record keeps only its bounds and leaves both levels unset.
		if (daysWithValidLevels < 1)
		{
			return activityRecord;
		}

		// The mean is truncated: daily levels of 40, none and 61 give 101 / 2 = 50.5, which is
		// stored as 50.
		activityRecord.LevelRaw = (int)(levelSum / daysWithValidLevels);
		activityRecord.Level = RawLevelToSocialActivityLevelMapper.Map(activityRecord.LevelRaw);
		return activityRecord;
	}
}
