using System;
using System.Collections.Generic;
using Component.Telecare.Core.Abstractions.Models;

namespace Component.Telecare.Chat.Models.HCPDetails;

/// <summary>
/// The practice's opening hours on one day of the week.
/// </summary>
public class OpeningHours
{
    public OpeningHours(DayOfWeek day, string dayString, List<Slot> slots, bool isToday)
    {
        Day = day;
        DayString = dayString;
        Slots = slots;
        IsToday = isToday;
    }

    public DayOfWeek Day { get; }

    public string DayString { get; }

    public List<Slot> Slots { get; }

    public bool IsToday { get; }
}
