/*
 * Defines four tracking contexts; every other name is an alias, so it compares equal to General or
 * Telecare.
 */
namespace Component.Consent.Abstraction.Enum;

public enum DataTrackingContext
{
    General,
    Telecare,
    DigitalAssistant,
    None,
    ConnectedClinic = Telecare,
    Online = Telecare,
    Default = General,
    App = General,
    ApplicationAnalytics = General,
    UsageStatistics = General,
    Production = General,
    Anonymous = General,
    FULL = General,
}
