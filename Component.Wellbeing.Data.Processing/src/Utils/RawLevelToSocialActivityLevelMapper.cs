/*
 * Maps a raw social-activity level to a 1–4 scale using three thresholds from
 * SocialActivityConfiguration, and maps a missing value to 0.
 */
using Component.Wellbeing.Data.Processing.Services;

namespace Component.Wellbeing.Data.Processing.Utils;

public static class RawLevelToSocialActivityLevelMapper
{
    public static int Map(int? levelRaw)
    {
        if(levelRaw == null)
        {
            return 0;
        }

        // The checks run from the highest threshold down, so the first match wins, and a value
        // equal to a threshold gets that threshold's level.
        if(levelRaw >= SocialActivityConfiguration.PSaMappingHighThr)
        {
            return 4;
        }

        if(levelRaw >= SocialActivityConfiguration.PSaMappingMedHighThr)
        {
            return 3;
        }

        if(levelRaw >= SocialActivityConfiguration.PSaMappingMedThr)
        {
            return 2;
        }

        return 1;
    }
}
