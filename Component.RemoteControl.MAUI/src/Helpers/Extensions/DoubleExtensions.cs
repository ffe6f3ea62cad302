/*
 * Extension form of Math.Clamp for doubles; Math.Clamp throws ArgumentException when min is
 * greater than max.
 */
namespace Component.RemoteControl.MAUI.Helpers.Extensions;

public static class DoubleExtensions
{
    public static double Clamp(this double value, double min, double max)
    {
        return Math.Clamp(value, min, max);
    }
}
