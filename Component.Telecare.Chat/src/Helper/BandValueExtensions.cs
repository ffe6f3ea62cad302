using System;

namespace Component.Telecare.Chat.Helper;

/// <summary>
/// Brings equalizer band gains into the range the acoustic link can send.
/// </summary>
public static class BandValueExtensions
{
    private const int MinimumBandValue = -6;
    private const int MaximumBandValue = 6;

    /// <summary>
    /// The gain limited to the acoustic link's range.
    /// </summary>
    public static int ToBandValue(this int bandValue) => Math.Clamp(bandValue, MinimumBandValue, MaximumBandValue);
}
