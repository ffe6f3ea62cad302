using System.Collections.Generic;

namespace Component.Contracts.Models
{
    /// <summary>
    /// A tracked event: its type and the fields added to it.
    /// </summary>
    public class DataTrackingEvent
    {
        private readonly Dictionary<string, object> _fields = new Dictionary<string, object>();

        public DataTrackingEvent(string eventType)
        {
            EventType = eventType;
        }

        public string EventType { get; }

        public IReadOnlyDictionary<string, object> Fields => _fields;

        public void Add(string key, object value)
        {
            _fields[key] = value;
        }
    }
}
