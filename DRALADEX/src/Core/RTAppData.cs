using static DRALADEX.Core.EnumTypes;

namespace DRALADEX.Core;

/// <summary>
/// Build-wide facts of the running app.
/// </summary>
public static class RTAppData
{
    /// <summary>
    /// Whether this build is an alpha build.
    /// </summary>
    public static bool IsAlphaBuild { get; set; }

    /// <summary>
    /// The platform the app runs on.
    /// </summary>
    public static MobilePlatform ApplicationPlatform { get; set; } = MobilePlatform.Android;
}
