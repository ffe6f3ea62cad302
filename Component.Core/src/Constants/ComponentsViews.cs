/*
 * Groups the onboarding route strings as constants, so navigation code refers to one shared value
 * for each onboarding page.
 */
namespace Component.Core.Constants
{
    public static class ComponentsViews
    {
        public static class OnBoarding
        {
            public const string IntroductionPage = "/wellbeing.onboarding/IntroductionPage";
            public const string RemoteControlOnboarding = "/wellbeing.onboarding/RemoteControlOnboarding";
            public const string WellbeingOnboarding = "/wellbeing.onboarding/WellbeingOnboarding";
        }
    }
}
