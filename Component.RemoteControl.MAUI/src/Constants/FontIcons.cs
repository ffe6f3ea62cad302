/*
 * Named glyph codes in an icon font, plus the name of the regular font family the remote-control
 * views use. The codes lie in the Unicode Private Use Area, so they show as icons only in a font
 * that maps them.
 */
namespace Component.RemoteControl.MAUI.Constants;

public static class FontIcons
{
    /// <summary>
    /// Public entries are static readonly fields, so other assemblies read the value at run time
    /// instead of compiling in a copy, and they cannot appear where a compile-time constant is
    /// required.
    /// </summary>
    public static readonly string ProgramUniversal = "\uE900";
    public static readonly string Program2 = "\uE905";
    public static readonly string Program3 = "\uE907";
    public static readonly string Program4 = "\uE908";
    public static readonly string Program5 = "\uE909";
    public static readonly string Program6 = "\uE90A";
    public static readonly string ProgramTvBox = "\uE914";
    public static readonly string ProgramReverberantRoom = "\uE91A";
    public static readonly string ProgramPhoneMt = "\uE919";
    public static readonly string ProgramPhone = "\uE917";
    public static readonly string ProgramMusic = "\uE916";
    public static readonly string ProgramStroll = "\uE918";
    public static readonly string ProgramNoisyEnvironment = "\uE903";
    public static readonly string ProgramPrivacy = "\uE90B";
    public static readonly string ProgramOutdoorSports = "\uE90D";
    public static readonly string ProgramTinnitus = "\uE912";
    public static readonly string ProgramStreaming = "\uE913";
    public static readonly string ProgramEasyTek = "\uE91C";
    public static readonly string ProgramInductionLoop = "\uE92E";
    public static readonly string ProgramTwinPhone = "\uE92F";
    public static readonly string ProgramAudioInput = "\uE91B";

    public static readonly string FontFamilyRegular = "Rc-Regular";

    /// <summary>
    /// Internal entries are const and are baked into each use at compile time. Some codes repeat
    /// across names, for example DirectionalHearing and SliderSplit, or MaskModeOn and DhAutoMode,
    /// so those pairs draw the same glyph in any one font.
    /// </summary>
    internal const string Volume = "\uE915";
    internal const string Ellipses = "\uE902";
    internal const string MaskModeOn = "\uE904";
    internal const string EHealth = "\uE90F";
    internal const string DirectionalHearing = "\uE901";
    internal const string SoundBalance = "\uE911";
    internal const string Assistant = "\uE90C";
    internal const string SliderSplit = "\uE901";
    internal const string SliderMerge = "\uE900";
    internal const string Edit = "\uE92C";
    internal const string Save = "\uE92D";
    internal const string DhAutoMode = "\uE904";
    internal const string StreamingPause = "\uE906";
    internal const string StreamingPlay = "\uE905";
    internal const string Revert = "\uE930";
    internal const string StreamingDeviceConnected = "\uE931";
    internal const string CheckMark = "\uE91B";
    internal const string ArrowRight = "\uE91C";
    internal const string ExclamationMark = "\uE91E";
    internal const string StreamingDevice = "\uE920";
    internal const string Warning = "\uE91F";
    internal const string Info = "\uE937";
}
