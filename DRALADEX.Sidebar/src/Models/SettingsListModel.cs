/*
 * Wraps one settings row for the list: its cell id and type, an observable enabled flag, the row's
 * SettingsItemData and an optional async function for the menu item.
 */
using System.Diagnostics.CodeAnalysis;
using DRALADEX.Sidebar.Models.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;

namespace DRALADEX.Sidebar.Models;

public partial class SettingsListModel : ObservableObject
{
    [ObservableProperty]
    private bool isEnabled;

    [ObservableProperty]
    private SettingsItemData _settingsItemData;
    public SettingsCellId SettingsCellId { get; set; }
    public SettingsCellType SettingCellType { get; set; }

    public SettingsListModel(SettingsCellId settingsCellId, SettingsCellType settingsCellType, bool isEnabled, SettingsItemData itemData, Func<Task> menuItemFunc = null)
    {
        this.SettingsCellId = settingsCellId;
        this.SettingCellType = settingsCellType;
        this.IsEnabled = isEnabled;
        this.SettingsItemData = itemData;
        this.MenuItemFunc = menuItemFunc;
        // Copies the enum member name into the item data, so the item carries the same id as a
        // string. itemData must not be null, or this line throws.
        this.SettingsItemData.SettingsCellId = settingsCellId.ToString();
    }
    
    public Func<Task> MenuItemFunc { get; set; }
}
