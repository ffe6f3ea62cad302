/*
 * Turns FitbitPackages into SocialActivity lists keyed by DateTime, one entry per day.
 */
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Models;

namespace Component.Wellbeing.Data.Processing.Services;
public interface ISocialScoresCalculator
{
    IDictionary<DateTime, IList<SocialActivity>> CalculateByDays(IEnumerable<FitbitPackage> fitbitPackages);
}
