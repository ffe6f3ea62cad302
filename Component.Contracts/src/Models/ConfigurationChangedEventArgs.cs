using System;

namespace Component.Contracts.Models
{
    /// <summary>
    /// Tells which configuration value changed and its new value.
    /// </summary>
    public class ConfigurationChangedEventArgs : EventArgs
    {
        private readonly string _id;
        private readonly object _value;

        public ConfigurationChangedEventArgs(string id, object value)
        {
            _id = id;
            _value = value;
        }

        /// <summary>
        /// True when the change is of this key; the new value (default when deleted) comes out.
        /// </summary>
        public bool TryGetValue<T>(ConfigurationKey<T> key, out T value)
        {
            value = _value is T typedValue ? typedValue : default;
            return key.Id == _id && (_value is null || _value is T);
        }
    }
}
