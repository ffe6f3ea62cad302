/*
 * Ordered social activity levels; NotSupported is the default zero value.
 */
namespace Component.Wellbeing.Data.Processing.Models;
public enum SocialActivityData
{
    NotSupported,
    Low,
    Medium,
    High,
    VeryHigh
}
