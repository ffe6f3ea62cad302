/*
 * Assembles a SettingsItemData for one settings row through chained setters. Each setter writes
 * one property of a single item created with the builder and returns the builder. The constructor
 * first sets defaults for the switch image, the tint flag and the details text; any property left
 * untouched keeps the item's own default, such as IsEnabled being true. Build hands back that same
 * item rather than a copy, so a builder should produce only one row: setters called after Build,
 * or a second Build, change the row already returned.
 */
using Component.Contracts.Commands;
using Microsoft.Maui.Graphics;
using DRALADEX.Sidebar.Models.Utilities;

namespace DRALADEX.Sidebar.Models.Builders;

public class SettingsItemDataBuilder
{
    /// <summary>
    /// Created once per builder and shared by every setter and by Build.
    /// </summary>
    private readonly SettingsItemData _item = new();

    public SettingsItemDataBuilder()
    {
        // The default switch image, used unless WithSwitchImage replaces it.
        _item.SettingsCellSwitchImage = "help_normal.png";
        _item.IsSettingCellRightImageTintColorBrandable = false;
        // Details start as null, so a row built without WithDetails keeps a null
        // SettingsCellDetails.
        _item.SettingsCellDetails = null;
    }

    public SettingsItemDataBuilder WithIcon(string icon)
    {
        _item.SettingsCellIcon = icon;
        return this;
    }

    public SettingsItemDataBuilder WithLeftText(string text)
    {
        _item.SettingsCellLeftText = text;
        return this;
    }

    public SettingsItemDataBuilder WithRightText(string text)
    {
        _item.SettingsCellRightText = text;
        return this;
    }

    public SettingsItemDataBuilder WithDetails(string details)
    {
        _item.SettingsCellDetails = details;
        return this;
    }
    public SettingsItemDataBuilder WithSwitch(bool hasSwitch)
    {
        // SettingsCellSwitch is an observable property on the item, so this setter raises
        // PropertyChanged; before the item is bound, nothing is listening.
        _item.SettingsCellSwitch = hasSwitch;
        return this;
    }
    public SettingsItemDataBuilder WithFarRightText(string text)
    {
        _item.SettingsCellFarRightText = text;
        return this;
    }

    public SettingsItemDataBuilder WithRightImage(string image)
    {
        _item.SettingsCellRightImage = image;
        return this;
    }

    public SettingsItemDataBuilder WithSwitchImage(string image)
    {
        _item.SettingsCellSwitchImage = image;
        return this;
    }

    public SettingsItemDataBuilder WithTintColorBrandable(bool brandable)
    {
        _item.IsSettingCellRightImageTintColorBrandable = brandable;
        return this;
    }
   
    /// <summary>
    /// Despite lacking a With prefix, this behaves like the other setters. The item stays enabled
    /// unless this is called with false.
    /// </summary>
    public SettingsItemDataBuilder IsEnabled(bool enabled)
    {
        _item.IsEnabled = enabled;
        return this;
    }

    public SettingsItemDataBuilder WithGreyedTextColor(Color color)
    {
        _item.GreyedTextColor = color;
        return this;
    }


    public SettingsItemDataBuilder UsingTintImage(bool tint)
    {
        _item.IsUsingTintImage = tint;
        return this;
    }

    public SettingsItemDataBuilder ShowBadge(bool show)
    {
        _item.ShouldShowBadge = show;
        return this;
    }

    public SettingsItemDataBuilder WithBadgeColor(Color color)
    {
        _item.BadgeColor = color;
        return this;
    }

    public SettingsItemDataBuilder WithInfoImage(string image)
    {
        _item.InfoImage = image;
        return this;
    }

    public SettingsItemDataBuilder WithAccessibilityText(string text)
    {
        _item.AccessibilityText = text;
        return this;
    }

    public SettingsItemDataBuilder WithFontFamily(string font)
    {
        _item.FontFamily = font;
        return this;
    }

    public SettingsItemDataBuilder WithAutomationId(string id)
    {
        _item.AutomationId = id;
        return this;
    }

    public SettingsItemDataBuilder WithBluetoothOnColor(Color color)
    {
        _item.BlueToothSwitchOnColor = color;
        return this;
    }

    public SettingsItemDataBuilder WithBluetoothOffColor(Color color)
    {
        _item.BlueToothSwitchOffColor = color;
        return this;
    }

    public SettingsItemDataBuilder IsSelected(bool selected)
    {
        _item.IsSelected = selected;
        return this;
    }

    public SettingsItemDataBuilder WithImageTapped(ICommand command)
    {
        _item.ImageTapped = command;
        return this;
    }

    public SettingsItemDataBuilder WithInfoImageTapped(ICommand command)
    {
        _item.InfoImageTapped = command;
        return this;
    }

    public SettingsItemData Build()
    {
        return _item;
    }


}
