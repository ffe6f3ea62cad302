/*
 * Returns the current local or UTC time from the system clock behind IDateTimeHelper.
 */
using System;

namespace Component.HaDataProvider.Utils
{
    public class DateTimeHelper : IDateTimeHelper
    {
        public DateTime Now()
        {
            return DateTime.Now;
        }

        public DateTime UtcNow()
        {
            return DateTime.UtcNow;
        }
    }
}
