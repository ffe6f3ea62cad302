// Stands in for Microcharts' ChartEntry (the chart library is not served by the package registry).
using SkiaSharp;

namespace Microcharts
{
    /// <summary>
    /// One bar or point of a chart: its value and how it is labelled and coloured.
    /// </summary>
    public class ChartEntry
    {
        /// <summary>
        /// Creates an entry with the given value.
        /// </summary>
        public ChartEntry(float? value)
        {
            Value = value;
        }

        /// <summary>
        /// The value the entry draws; null draws nothing.
        /// </summary>
        public float? Value { get; }

        /// <summary>
        /// The caption under the entry.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// The value as text shown with the entry.
        /// </summary>
        public string ValueLabel { get; set; }

        /// <summary>
        /// The entry's fill colour.
        /// </summary>
        public SKColor Color { get; set; } = SKColors.Black;

        /// <summary>
        /// The colour of the entry's captions.
        /// </summary>
        public SKColor TextColor { get; set; } = SKColors.Gray;
    }
}
