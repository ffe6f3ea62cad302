/*
 * Holds the values for scheduling one local notification.
 */
using System.Collections.Generic;

namespace VideoCall.Core.Models;

/// <summary>
/// As a struct it is copied on assignment, but copies still share the same Payload dictionary
/// instance.
/// </summary>
public struct LocalNotificationArgs
{
    public int BadgeCount { get; set; }
    public string Title { get; set; }
    public string BodyText { get; set; }
    public string Identifier { get; set; }
    public double TimeInterval { get; set; }
    public bool IsRepeating { get; set; }
    public PushNotificationType Type { get; set; }
    public IDictionary<string, string> Payload { get; set; }
}
