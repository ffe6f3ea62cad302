/*
 * View model for one selectable group item that exposes its icon, label and selected state to
 * bindings through generated observable properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Component.Telecare.Lessons.Models;

namespace Component.Telecare.Lessons.ViewModels;

public partial class GroupViewModel : ObservableObject
{
    /// <summary>
    /// Set only in the constructor and not observable, so bindings never see it change.
    /// </summary>
    public GroupType GroupType { get; private set; }

    [ObservableProperty]
    string _fontIcon;

    [ObservableProperty]
    string _groupItemText;

    [ObservableProperty]
    bool _isSelected;
    
    /// <summary>
    /// Writes the backing fields directly, so no change notifications fire while the object is
    /// built.
    /// </summary>
    public GroupViewModel(GroupType groupType, string fontIcon, string groupItemText, bool isSelected = false)
    {
        GroupType = groupType;
        _fontIcon = fontIcon;
        _groupItemText = groupItemText;
        _isSelected = isSelected;
    }
}
