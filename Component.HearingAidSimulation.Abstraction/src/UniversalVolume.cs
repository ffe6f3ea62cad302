using System;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;

namespace Component.HearingAidSimulation.Abstraction
{
    /// <summary>
    /// Every interface view reads and writes the same two fields, so a change made through one
    /// interface shows through all the others. The instance is mutable, so its equality and hash
    /// code can change after it is stored in a hash-based collection.
    /// </summary>
    public class UniversalVolume : IEquatable<UniversalVolume>, IVolume, ICrosVolume, IStreamingVolume, ISoundBalance, ITinnitusVolume
    {
        private int? _percentage;
        private int? _sliderValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="UniversalVolume" /> class.
        /// </summary>
        /// <param name="sliderValue">The slider value.</param>
        /// <param name="percentage">The percentage.</param>
        public UniversalVolume(int? sliderValue, int? percentage)
        {
            _percentage = percentage;
            _sliderValue = sliderValue;
        }

        /// <summary>
        /// This is one shared instance, and its values can be changed through the interface
        /// setters. Such a change affects every later reader of Default.
        /// </summary>
        public static UniversalVolume Default { get; } = new UniversalVolume(8, 50);

        /// <summary>
        /// Each overload copies the values into a new instance. A UniversalVolume implements all
        /// five interfaces, so passing one without a cast is ambiguous and does not compile.
        /// </summary>
        public static UniversalVolume ConvertFrom(ICrosVolume crosVolume)
        {
            return new UniversalVolume(crosVolume.SliderValue, crosVolume.Percentage);
        }

        public static UniversalVolume ConvertFrom(ISoundBalance crosVolume)
        {
            return new UniversalVolume(crosVolume.SliderValue, crosVolume.Percentage);
        }

        public static UniversalVolume ConvertFrom(IVolume crosVolume)
        {
            return new UniversalVolume(crosVolume.SliderValue, crosVolume.Percentage);
        }

        public static UniversalVolume ConvertFrom(IStreamingVolume streamingVolume)
        {
            return new UniversalVolume(streamingVolume.SliderValue, streamingVolume.SliderValue);
        }

        public static UniversalVolume ConvertFrom(ITinnitusVolume tinnitusVolume)
        {
            return new UniversalVolume(tinnitusVolume.SliderValue, tinnitusVolume.Percentage);
        }

        /// <summary>
        /// Gets or sets the percentage.
        /// </summary>
        /// <value>
        /// The percentage.
        /// </value>
        int? IVolume.Percentage { get => _percentage; set => _percentage = value; }

        /// <summary>
        /// Gets or sets the slider value.
        /// </summary>
        /// <value>
        /// The slider value.
        /// </value>
        int? ITinnitusVolume.SliderValue { get => _sliderValue; set => _sliderValue = value; }

        int? ITinnitusVolume.Percentage { get => _percentage; set => _percentage = value; }

        int? IVolume.SliderValue { get => _sliderValue; set => _sliderValue = value; }

        int? ISoundBalance.SliderValue { get => _sliderValue; set => _sliderValue = value; }
        int? ISoundBalance.Percentage { get => _percentage; set => _percentage = value; }

        /// <summary>
        /// Gets the slider value.
        /// </summary>
        /// <value>
        /// The slider value.
        /// </value>
        int IStreamingVolume.SliderValue => _sliderValue ?? 0;

        /// <summary>
        /// Gets or sets the slider value.
        /// </summary>
        /// <value>
        /// The slider value.
        /// </value>
        int? ICrosVolume.SliderValue { get => _sliderValue; set => _sliderValue = value; }

        int? ICrosVolume.Percentage { get => _percentage; set => _percentage = value; }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///   <see langword="true" /> if the current object is equal to the <paramref name="other"/> parameter; otherwise, <see langword="false" />.
        /// </returns>
        public bool Equals(UniversalVolume? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Nullable comparison treats two nulls as equal and a null against a value as unequal.
            return _percentage == other._percentage && _sliderValue == other._sliderValue;
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>
        ///   <see langword="true" /> if <paramref name="obj">obj</paramref> and this instance are the same type and represent the same value; otherwise, <see langword="false" />.
        /// </returns>
        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime types must match exactly, so a derived instance never equals a base
            // instance through this overload.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((UniversalVolume)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///   A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // A null part hashes to 0, and in the default unchecked context the multiplication
            // wraps. For the default volume, 50 * 397 = 19850, and 19850 ^ 8 = 19842.
            return _percentage.GetHashCode() * 397 ^ _sliderValue.GetHashCode();
        }
    }
}
