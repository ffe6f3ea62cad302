using DRALADEX.Sidebar.Enums;
using Component.Contracts.Commands;
using CommunityToolkit.Mvvm.ComponentModel;
using DRALADEX.Sidebar.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Sidebar.Models;

/// <summary>
/// Represents a hands-free mode configuration, including its state, display characteristics, and associated command functionality.
/// Encapsulates all necessary data for the mode's title, icon, description, and help command, as well as its active state.
/// </summary>
public class HandsFreeModel : ObservableObject
{
    /// <summary>
    /// Backing field for IsActive; SetProperty raises PropertyChanged only when the value really
    /// changes.
    /// </summary>
    private bool _isActive;

    /// <summary>
    /// Every member but IsActive is fixed at construction, so only the active state can update the
    /// view afterwards.
    /// </summary>
    public HandsFreeModel(HandsFreeState handsFreeState, string title, string description, string image, ICommand helpCommand, bool isActive = false)
    {
        HandsFreeState = handsFreeState;
        Title = title;
        Description = description;
        Image = image;
        HelpCommand = helpCommand;
        // Assigned through the property so the constructor goes through the same SetProperty path.
        IsActive = isActive;
    }

    /// <summary>
    /// Gets the state of the hands-free.
    /// </summary>
    public HandsFreeState HandsFreeState { get; }
    /// <summary>
    /// Gets the title.
    /// </summary>
    public string Title { get; }

    /// <summary>
    /// Gets the icon.
    /// </summary>
    public string Image { get; }

    /// <summary>
    /// Gets the description.
    /// </summary>
    public string Description { get; }

    /// <summary>
    /// Gets the help command.
    /// </summary>
    public ICommand HelpCommand { get; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is active.
    /// </summary>
    public bool IsActive
    {
        get => _isActive;
        set => SetProperty(ref _isActive, value);
    }
}
