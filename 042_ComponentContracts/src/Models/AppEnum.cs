namespace Component.Contracts.Models
{
    /// <summary>
    /// Which onboarding steps to show.
    /// </summary>
    public enum OnboardingScope
    {
        New,
        All,
        AllWithWelcome
    }

    /// <summary>
    /// Application lifecycle phases raised by IApplicationLifecycle.
    /// </summary>
    public enum LifecycleState
    {
        Start,
        Sleep,
        Resume
    }

    /// <summary>
    /// Unknown is the default value of this enum.
    /// </summary>
    public enum FeatureStatus
    {
        Unknown,
        Enabled,
        Disabled,
        Unavailable
    }
}
