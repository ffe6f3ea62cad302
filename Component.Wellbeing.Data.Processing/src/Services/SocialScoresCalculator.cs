using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Models;

namespace Component.Wellbeing.Data.Processing.Services;

/// <summary>
/// Scores each one-minute package for speech activity with the SocialActivityConfiguration
/// thresholds. A minute counts only when its mean level is above PCntLvlLimLo; it then scores
/// PScrClaLimHi when speech was classified in at least PCntClaThr counts (else PScrClaLimLo), plus
/// PScrOvdOffHi when the own voice was detected in more than PCntOvdThr counts (else PScrOvdOffLo),
/// plus PScrSinOffHi when speech in noise was classified in more than PCntSinThr counts (else
/// PScrSinOffLo).
/// </summary>
public class SocialScoresCalculator : ISocialScoresCalculator
{
    public IDictionary<DateTime, IList<SocialActivity>> CalculateByDays(IEnumerable<FitbitPackage> fitbitPackages)
    {
        return fitbitPackages
            .GroupBy(package => package.EstimatedTimestampMin.Date)
            .ToDictionary(
                day => day.Key,
                day => (IList<SocialActivity>)day
                    .OrderBy(package => package.EstimatedTimestampMin)
                    .Select(package => new SocialActivity
                    {
                        SpeechActivityScore = CalculateScore(package),
                        EstimatedTimestampMin = package.EstimatedTimestampMin,
                        EstimatedTimestampMax = package.EstimatedTimestampMax
                    })
                    .ToList());
    }

    private static int CalculateScore(FitbitPackage package)
    {
        if (package.LevelMean <= SocialActivityConfiguration.PCntLvlLimLo)
        {
            return 0;
        }

        var classScore = package.Class1Raw >= SocialActivityConfiguration.PCntClaThr
            ? SocialActivityConfiguration.PScrClaLimHi
            : SocialActivityConfiguration.PScrClaLimLo;
        var ownVoiceScore = package.OwnVoiceRaw > SocialActivityConfiguration.PCntOvdThr
            ? SocialActivityConfiguration.PScrOvdOffHi
            : SocialActivityConfiguration.PScrOvdOffLo;
        var speechInNoiseScore = package.Class2Raw > SocialActivityConfiguration.PCntSinThr
            ? SocialActivityConfiguration.PScrSinOffHi
            : SocialActivityConfiguration.PScrSinOffLo;

        return classScore + ownVoiceScore + speechInNoiseScore;
    }
}
