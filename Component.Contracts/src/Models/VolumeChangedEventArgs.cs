using System;

namespace Component.Contracts.Models
{
    /// <summary>
    /// A volume change from one slider value to another.
    /// </summary>
    public class VolumeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Slider value before the change.
        /// </summary>
        public int OldValue { get; set; }

        /// <summary>
        /// Slider value after the change.
        /// </summary>
        public int NewValue { get; set; }

        /// <summary>
        /// Whether the volume went up or down.
        /// </summary>
        public VolumeStatus Action { get; set; }

        /// <summary>
        /// Which volume changed.
        /// </summary>
        public VolumeType VolumeType { get; set; }
    }
}
