/*
 * Groups a message id, user and registration identifiers, and left and right serial numbers with a
 * sequence of ActivityData periods.
 */
using System.Collections.Generic;

namespace Component.Wellbeing.Data.Processing.Models;

public class ActivityTrackingData
{
    public Guid MessageId { get; set; }
    public string SydaNexUserId { get; set; }
    public string AppRegistrationEmail { get; set; }
    public string SerialNumberLeft { get; set; }
    public string SerialNumberRight { get; set; }
    public IEnumerable<ActivityData> TrackingData { get; set; }
}
