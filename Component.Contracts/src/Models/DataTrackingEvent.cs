using System.Collections;
using System.Collections.Generic;

namespace Component.Contracts.Models
{
    /// <summary>
    /// A tracked event: its type and the fields added to it.
    /// </summary>
    public class DataTrackingEvent : IEnumerable<KeyValuePair<string, object>>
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

        /// <summary>
        /// The fields added to the event.
        /// </summary>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _fields.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
