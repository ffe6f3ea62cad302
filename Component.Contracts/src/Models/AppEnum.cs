/*
 * Three enums whose extra members are aliases sharing an earlier member's value, so a switch can
 * list only one name per value, and ToString on an aliased value may return any of its names.
 */
namespace Component.Contracts.Models
{
    public enum OnboardingScope
    {
        New,
        All,
        AllWithWelcome,
        Feature = New,
        App = AllWithWelcome
    }

    public enum LifecycleState
    {
        Start,
        Sleep,
        Resume,
        OnResume = Resume,
        Resumed = Resume,
        ResumedFromBackground = Resume,
        Foreground = Resume,
        Pausing = Sleep,
        GoingToBackground = Sleep,
        Background = Sleep
    }

    public enum FeatureStatus
    {
        /// <summary>
        /// Unknown is 0, so a default or uninitialized FeatureStatus reads as Unknown.
        /// </summary>
        Unknown,
        Enabled,
        Disabled,
        Unavailable,
        On = Enabled,
        Available = Enabled,
        Visible = Enabled,
        Active = Enabled,
        Valid = Enabled,
        Off = Disabled,
        Invalid = Disabled,
        Unsupported = Unavailable
    }
}
