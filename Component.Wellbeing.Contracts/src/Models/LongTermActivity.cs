namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// Minutes per mobility class and the step count, as the hearing aid sums them over its lifetime.
/// </summary>
public class LongTermActivity
{
    public uint Motionless { get; set; }
    public uint Relaxing { get; set; }
    public uint LessActive { get; set; }
    public uint MoreActive { get; set; }
    public uint Sports { get; set; }
    public uint StrenuousSports { get; set; }
    public uint Steps { get; set; }

    /// <summary>
    /// Minutes worn: the sum of all mobility classes.
    /// </summary>
    public uint WearingTime => Motionless + Relaxing + LessActive + MoreActive + Sports + StrenuousSports;
}
