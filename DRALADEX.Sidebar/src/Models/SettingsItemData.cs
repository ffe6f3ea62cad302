/*
 * Holds the display state of one settings row, typically filled by SettingsItemDataBuilder. Only
 * the three fields marked ObservableProperty raise change notifications, through the properties
 * the toolkit generates: SettingsCellSwitch, SettingsCellRightImage and ShouldShowBadge. Every
 * other property is plain, so changing it after the row is bound does not refresh the view.
 */
using Component.Contracts.Commands;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Graphics;
using DRALADEX.Sidebar.Models.Utilities;

namespace DRALADEX.Sidebar.Models;
public partial class SettingsItemData : ObservableObject
{
    public bool IsEnabled { get; set; } = true;

    public string SettingsCellId { get; set; }

    public string SettingsCellIcon { get; set; }

    public string SettingsCellLeftText { get; set; }

    public string SettingsCellRightText { get; set; }

    public string SettingsCellDetails { get; set; }

    public string SettingsCellFarRightText { get; set; }

    /// <summary>
    /// The toolkit's source generator turns each marked field into a public property with change
    /// notification. Assigning the field directly skips that notification.
    /// </summary>
    [ObservableProperty]
    private bool settingsCellSwitch;

    [ObservableProperty]
    private string settingsCellRightImage;

    public string SettingsCellSwitchImage { get; set; }

    public bool IsSettingCellRightImageTintColorBrandable { get; set; }

    /// <summary>
    /// The default font family, kept unless WithFontFamily replaces it.
    /// </summary>
    public string FontFamily { get; set; } = "RTAppFontIcons";

    [ObservableProperty]
    private bool _shouldShowBadge;

    public Color BadgeColor { get; set; }

    public Color GreyedTextColor { get; set; }

    public string InfoImage { get; set; }

    public bool IsUsingTintImage { get; set; }

    public string AccessibilityText { get; set; }

    public string AutomationId { get; set; }

    public Color BlueToothSwitchOnColor { get; set; }

    public Color BlueToothSwitchOffColor { get; set; }

    public bool IsSelected { get; set; }

    public ICommand ImageTapped { get; set; }

    public ICommand InfoImageTapped { get; set; }
}
