/*
 * Detects a view that has not been measured yet, when MAUI still reports -1 for both its width and
 * its height.
 */
using System.Diagnostics.CodeAnalysis;

namespace Component.RemoteControl.MAUI.Helpers;

[ExcludeFromCodeCoverage]
internal static class LayoutHelper
{
    internal static bool AreUninitialized(double height, double width)
    {
        // A tolerance of double.Epsilon makes this an effectively exact comparison with -1, and
        // both sizes must match.
        return Math.Abs(height - (-1)) < double.Epsilon && Math.Abs(width - (-1)) < double.Epsilon;
    }
}
