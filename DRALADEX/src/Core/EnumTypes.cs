namespace DRALADEX.Core;

/// <summary>
/// Enumerations shared by the app.
/// </summary>
public static class EnumTypes
{
    /// <summary>
    /// The mobile platforms the app runs on.
    /// </summary>
    public enum MobilePlatform
    {
        Android,
        iOS
    }
}
