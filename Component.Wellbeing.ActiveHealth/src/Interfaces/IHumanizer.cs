/*
 * Turns a DateTime into a display string through one method.
 */
using System;

namespace Component.Wellbeing.ActiveHealth.Interfaces
{
    public interface IHumanizer
    {
        string HumanizeDate(DateTime dateToBeHumanized);
    }
}
