/*
 * Defines the HaDataProvider component's named default colors as ColorKey values. Each one is
 * built from the shared component name, its own property name taken through nameof, and a
 * System.Drawing color, so the key's name always matches the property that exposes it.
 */
using System.Drawing;
using Component.Contracts.Models;

namespace Component.HaDataProvider;
public class ColorKeys
{
    /// <summary>
    /// This is the first argument of all seventeen keys, so changing it changes every key at once.
    /// </summary>
    private const string ComponentName = "HaDataProvider";

    /// <summary>
    /// Expression-bodied, so every read constructs a new ColorKey; two reads of the same property
    /// are separate instances and will not match by reference comparison.
    /// </summary>
    public static ColorKey PrimaryColor => new(ComponentName, nameof(PrimaryColor), Color.FromArgb(37, 50, 123));
    /// <summary>
    /// The three-argument FromArgb takes red, green and blue and sets alpha to 255, so these colors
    /// are fully opaque.
    /// </summary>
    public static ColorKey PrimaryTextColor => new(ComponentName, nameof(PrimaryTextColor), Color.FromArgb(0, 0, 0));
    public static ColorKey TertiaryTextColor => new(ComponentName, nameof(TertiaryTextColor), Color.FromArgb(255, 255, 255));
    public static ColorKey SecondaryTextColor => new(ComponentName, nameof(SecondaryTextColor), Color.FromArgb(110, 110, 110));
    public static ColorKey PrimaryBackgroundControlsColor => new(ComponentName, nameof(PrimaryBackgroundControlsColor), Color.FromArgb(241, 241, 241));
    public static ColorKey SecondaryBackgroundControlsColor => new(ComponentName, nameof(SecondaryBackgroundControlsColor), Color.FromArgb(255, 255, 255));
    public static ColorKey SuccessColor => new(ComponentName, nameof(SuccessColor), Color.FromArgb(0, 190, 127));
    public static ColorKey WarningColor => new(ComponentName, nameof(WarningColor), Color.FromArgb(255, 190, 66));
    public static ColorKey PrimaryToggleControlOnColor => new(ComponentName, nameof(PrimaryToggleControlOnColor), Color.FromArgb(111, 173, 201));
    public static ColorKey PrimaryToggleControlOffColor => new(ComponentName, nameof(PrimaryToggleControlOffColor), Color.FromArgb(207, 207, 207));
    public static ColorKey DeepLinkColor => new(ComponentName, nameof(DeepLinkColor), Color.FromArgb(0, 135, 255));
    /// <summary>
    /// The four-argument form puts alpha first; 255 makes it opaque like the other keys, leaving
    /// red 26, green 36 and blue 65.
    /// </summary>
    public static ColorKey PrimaryAppColor => new(ComponentName, nameof(PrimaryAppColor), Color.FromArgb(255, 26, 36, 65));
    public static ColorKey ControlEventsColor => new(ComponentName, nameof(ControlEventsColor), Color.FromArgb(111, 111, 110));
    public static ColorKey ErrorBackGroundColor => new(ComponentName, nameof(ErrorBackGroundColor), Color.FromArgb(2, 92, 157));
    public static ColorKey SuccessBackGroundColor => new(ComponentName, nameof(SuccessBackGroundColor), Color.FromArgb(0, 136, 88));
    public static ColorKey SeparatorColor => new(ComponentName, nameof(SeparatorColor), Color.FromArgb(170, 170, 170));
    public static ColorKey ToastBackgroundColor => new(ComponentName, nameof(ToastBackgroundColor), Color.FromArgb(85, 102, 237));
}
