/*
 * Holds shared numeric settings as static properties with defaults; each has a public setter and
 * no validation, so an assignment anywhere changes the value for every later reader in the
 * process.
 */
using System.Diagnostics.CodeAnalysis;

namespace Component.Wellbeing.Data.Processing.Services
{
    /// <summary>
    /// Tells code coverage tools to skip this class, which contains only auto-properties.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SocialActivityConfiguration
    {
        public static int PCntClaThr { get; set; } = 7;
        public static int PCntOvdThr { get; set; } = 1;
        public static int PCntSinThr { get; set; } = 8;

        public static int PCntLvlLimLo { get; set; } = 55;

        public static int PScrClaLimHi { get; set; } = 3;
        public static int PScrClaLimLo { get; set; } = 0;

        public static int PScrOvdOffHi { get; set; } = 8;
        public static int PScrOvdOffLo { get; set; } = 0;

        public static int PScrSinOffHi { get; set; } = 0;
        public static int PScrSinOffLo { get; set; } = 0;


        public static int PScrNumMinDur { get; set; } = 4;
        public static int PScrNumMaxVal { get; set; } = 6;

        /// <summary>
        /// The defaults rise from 3.0 through 5.0 to 8.0, but nothing here keeps that order if one
        /// is reassigned.
        /// </summary>
        public static double PSaMappingMedThr { get; set; } = 3.0;
        public static double PSaMappingMedHighThr { get; set; } = 5.0;

        public static double PSaMappingHighThr { get; set; } = 8.0;


        
    }
}
