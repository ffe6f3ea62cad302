/*
 * Exposes the clock as an injectable service: Now gives local time and UtcNow gives UTC.
 */
using System;
using Component.Contracts;

namespace Component.Core.Services
{
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime Now => DateTime.Now;
        public DateTime UtcNow => DateTime.UtcNow;
    }
}
