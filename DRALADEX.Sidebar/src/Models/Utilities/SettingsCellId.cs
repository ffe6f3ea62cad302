namespace DRALADEX.Sidebar.Models.Utilities;

/// <summary>
/// Settings cell ID.
/// </summary>
public enum SettingsCellId
{
    /// <summary>
    /// None.
    /// </summary>
    None,
    /// <summary>
    /// Hearing aid settings.
    /// </summary>
    HearingAidSettings,
    /// <summary>
    /// APP settings.
    /// </summary>
    AppSettings,
    /// <summary>
    /// Help.
    /// </summary>
    Help,
    /// <summary>
    /// Versions info.
    /// </summary>
    Versions,
    /// <summary>
    /// Imprint.
    /// </summary>
    Imprint,
    /// <summary>
    /// Pair HI.
    /// </summary>
    PairHI,
    /// <summary>
    /// Language.
    /// </summary>
    Language,
    /// <summary>
    /// Rate the App
    /// </summary>
    RateTheApp,
    /// <summary>
    /// Connect to Telecare
    /// </summary>
    ConnectToTelecare,
    /// <summary>
    /// Audiologist
    /// </summary>
    Audiologist,
    /// <summary>
    /// Training
    /// </summary>
    Training,
    /// <summary>
    /// Statistics
    /// </summary>
    Statistics,
    /// <summary>
    /// FAQ
    /// </summary>
    FAQ,
    /// <summary>
    /// ContactUs
    /// </summary>
    ContactUs,
    /// <summary>
    /// Help to acoustic command
    /// </summary>
    HelpAcousticCommand,
    /// <summary>
    /// Version app
    /// </summary>
    AppVersion,
    /// <summary>
    /// HI version
    /// </summary>
    HIVersion,
    /// <summary>
    /// Legal notice
    /// </summary>
    LegalNotice,
    /// <summary>
    /// Intend use
    /// </summary>
    IntendUse,
    /// <summary>
    /// Privacy Policy
    /// </summary>
    PrivacyPolicy,
    /// <summary>
    /// Terms and Conditions
    /// </summary>
    TermsAndConditions,
    /// <summary>
    /// Low battery interval
    /// </summary>
    LowBatteryInterval,
    /// <summary>
    /// Low battery interval 1
    /// </summary>
    LowBatteryInterval1,
    /// <summary>
    /// Low battery interval 3
    /// </summary>
    LowBatteryInterval3,
    /// <summary>
    /// Low battery interval 5
    /// </summary>
    LowBatteryInterval5,
    /// <summary>
    /// Low battery interval 7
    /// </summary>
    LowBatteryInterval7,
    /// <summary>
    /// Power on delay
    /// </summary>
    PowerOnDelay,
    /// <summary>
    /// Power on delay interval
    /// </summary>
    PowerOnDelayInterval,
    /// <summary>
    /// Power on delay interval 0
    /// </summary>
    PowerOnDelayInterval0,
    /// <summary>
    /// Power on delay interval 1
    /// </summary>
    PowerOnDelayInterval1,
    /// <summary>
    /// Power on delay interval 2
    /// </summary>
    PowerOnDelayInterval2,
    /// <summary>
    /// Power on delay interval 3
    /// </summary>
    PowerOnDelayInterval3,
    /// <summary>
    /// Motion sensor
    /// </summary>
    MotionSensor,
    /// <summary>
    /// FlightMode
    /// </summary>
    FlightMode,
    /// <summary>
    /// Introduction
    /// </summary>
    Introduction,
    /// <summary>
    /// Audio Stream Usage.
    /// </summary>
    AudioStreamUsage,
    /// <summary>
    /// Media.
    /// </summary>
    Media,
    /// <summary>
    /// Ringer.
    /// </summary>
    Ringer,
    /// <summary>
    /// The hearing aid serial number
    /// </summary>
    HISerialNumber,
    
    /// <summary>
    /// The user account deletion
    /// </summary>
    UserAccountDeletion,
    
    /// <summary>
    /// Hands free
    /// </summary>
    HandsFree,
    
    /// <summary>
    /// Account management
    /// </summary>
    AccountManagement,
    
    /// <summary>
    /// Create account
    /// </summary>
    CreateAccount,
    
    /// <summary>
    /// Wearing time consent
    /// </summary>
    FenroRenWearingTimeConsent,
    
    /// <summary>
    /// Call control
    /// </summary>
    CallControl,

    /// <summary>
    /// HowToVideos.
    /// </summary>
    HowToVideos,

    /// <summary>
    /// Faq
    /// </summary>
    Faq,

    /// <summary>
    /// UserGuide
    /// </summary>
    UserGuide,
    
    /// <summary>
    /// Wellbeing
    /// </summary>
    Wellbeing,
    
    /// <summary>
    /// Measurement unit
    /// </summary>
    MeasurementUnit,

    /// <summary>
    /// Preferred unit
    /// </summary>
    PreferredUnit,
    
    /// <summary>
    /// Kilometers
    /// </summary>
    Kilometers,
    
    /// <summary>
    /// Miles
    /// </summary>
    Miles,
    
    /// <summary>
    /// CalculationCalories
    /// </summary>
    CalculationCalories,
    
    /// <summary>
    /// About my wellbeing
    /// </summary>
    AboutMyWellbeing,

    /// <summary>
    /// Digital Assistant
    /// </summary>
    DigitalAssistant,
    
    /// <summary>
    /// Professional
    /// </summary>
    Professional,
    
    /// <summary>
    /// Privacy Management
    /// </summary>
    PrivacyManagement,
    
    /// <summary>
    /// Unpair TV sound
    /// </summary>
    UnpairTvSound,
    
    /// <summary>
    /// Activate streaming
    /// </summary>
    ActivateStreaming,
    
    /// <summary>
    /// Remote fine tuning
    /// </summary>
    RemoteFineTuning,
    
    /// <summary>
    /// Model number
    /// </summary>
    ModelNumber
}
