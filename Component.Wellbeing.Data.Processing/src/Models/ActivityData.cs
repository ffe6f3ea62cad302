/*
 * Serializable record of one activity period: movement and wearing durations between its start and
 * end, plus an optional social activity level and step count.
 */
using System.ComponentModel;

namespace Component.Wellbeing.Data.Processing.Models;

public class ActivityData
{
    public DateTime PeriodStart { get; set; }
    public DateTime PeriodEnd { get; set; }
    public TimeSpan ModerateMovement { get; set; }
    public TimeSpan FastMovement { get; set; }
    public TimeSpan WearingTime { get; set; }
    [DefaultValue(null)]
    public SocialActivityData? SocialActivity { get; set; }
    [DefaultValue(null)]
    public uint? StepCounter { get; set; }

    /// <summary>
    /// ShouldSerialize&lt;Name&gt; is the convention Json.NET and XmlSerializer check, so a null
    /// step counter or social level is left out rather than written as null.
    /// </summary>
    public bool ShouldSerializeStepCounter() => StepCounter.HasValue;
    public bool ShouldSerializeSocialActivity() => SocialActivity.HasValue;

    /// <summary>
    /// Value equality over all seven properties; nullable ones match when both are null.
    /// </summary>
    public override bool Equals(object obj)
    {
        var data = (ActivityData)obj;
        if (PeriodStart.Equals(data.PeriodStart)
            && PeriodEnd.Equals(data.PeriodEnd)
            && ModerateMovement.Equals(data.ModerateMovement)
            && FastMovement.Equals(data.FastMovement)
            && WearingTime.Equals(data.WearingTime)
            && SocialActivity.Equals(data.SocialActivity)
            && StepCounter.Equals(data.StepCounter)
            )
            return true;
        return false;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
