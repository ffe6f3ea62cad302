/*
 * A speech activity score with its earliest and latest estimated timestamps.
 */
namespace Component.Wellbeing.Data.Processing.Models;
public class SocialActivity
{
    public int SpeechActivityScore { get; set; }
    public DateTime EstimatedTimestampMin { get; set; }
    public DateTime EstimatedTimestampMax { get; set; }
}
