/*
 * Small helpers: a null-safe emptiness check for sequences, and tests for whether a receiver side
 * includes the left or right ear, with Pair counting as both.
 */
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Utilities
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// A null source counts as empty.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T>? source) => source == null || !source.Any();

        public static bool HasLeft(this ReceiverSide side) => side == ReceiverSide.Left || side == ReceiverSide.Pair;

        public static bool HasRight(this ReceiverSide side) => side == ReceiverSide.Right || side == ReceiverSide.Pair;
    }
}
