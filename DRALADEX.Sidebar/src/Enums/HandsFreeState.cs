namespace DRALADEX.Sidebar.Enums;

/// <summary>
/// Enum defining states of HandsFree.
/// </summary>
public enum HandsFreeState
{
    /// <summary>
    /// HandsFree is currently active.
    /// </summary>
    Active,

    /// <summary>
    /// HandsFree is operating in speaker only mode.
    /// </summary>
    SpeakerOnly,

    /// <summary>
    /// HandsFree is currently inactive.
    /// </summary>
    Inactive
}
