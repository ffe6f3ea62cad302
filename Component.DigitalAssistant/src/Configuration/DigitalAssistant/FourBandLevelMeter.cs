/*
 * Numbers four meter levels from 1 upward; None, zero, is the default.
 */
namespace Component.DigitalAssistant.Configuration.DigitalAssistant;

public enum FourBandLevelMeter
{
    None = 0,

    Level01 = 1,

    Level02 = 2,

    Level03 = 3,

    Level04 = 4,
}
