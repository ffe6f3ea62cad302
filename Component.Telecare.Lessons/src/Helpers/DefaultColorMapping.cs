using Component.Branding.Abstractions.ColorPalette;
using Color = System.Drawing.Color;

namespace Component.Telecare.Lessons.Helpers;

/// <summary>
/// The lesson page colours taken from the brand's palette.
/// </summary>
public class DefaultColorMapping(IColorPalette colorPalette) : IColorMapping
{
    public Color HearingLessonsPageBackgroundColor => colorPalette.NeutralPalette.NeutralWhite;
    public Color HearingLessonsItemsSeparatorColor => colorPalette.NeutralPalette.NeutralLight;
    public Color HearingLessonsWelcomeProgressContentColor => colorPalette.NeutralPalette.NeutralBlack;
    public Color HearingLessonsWelcomeSpiritContentColor => colorPalette.NeutralPalette.NeutralDark;
    public Color HearingLessonsProgressBarUnfinishedColor => colorPalette.NeutralPalette.NeutralLighter;
    public Color HearingLessonsProgressBarColor => colorPalette.BrandPalette.PrimaryBase;
    public Color HearingLessonsProgressTextColor => colorPalette.NeutralPalette.NeutralBlack;
    public Color HearingLessonsTabsBackgroundColor => colorPalette.NeutralPalette.NeutralWhite;
    public Color HearingLessonsPageDescriptionColor => colorPalette.NeutralPalette.NeutralBlack;
    public Color HearingLessonsPageSubDescriptionColor => colorPalette.NeutralPalette.NeutralDark;
    public Color HearingLessonsDisabledMessageColor => colorPalette.StatusPalette.ErrorBase;
    public Color HearingLessonDetailTitle => colorPalette.NeutralPalette.NeutralDark;
    public Color HearingLessonDetailControlEventsColor => colorPalette.BrandPalette.PrimaryBase;
    public Color HearingLessonDetailHeadingColor => colorPalette.NeutralPalette.NeutralDark;
    public Color HearingLessonDetailDescriptionColor => colorPalette.NeutralPalette.NeutralBlack;
    public Color HearingLessonDetailHowToColor => colorPalette.NeutralPalette.NeutralBlack;
    public Color HearingLessonDetailSoundQualityColor => colorPalette.NeutralPalette.NeutralBlack;
    public Color HearingLessonDetailThumbsUpIconColor => colorPalette.StatusPalette.SuccessBase;
    public Color HearingLessonDetailThumbsDownIconColor => colorPalette.StatusPalette.ErrorBase;
    public Color HearingLessonDetailRateIconBackgroundColor => colorPalette.NeutralPalette.NeutralWhite;
}
