using System.Drawing;
using Component.Branding.Abstractions.ColorPalette;
using Component.Wellbeing.ActiveHealth.Interfaces;

namespace Component.Wellbeing.ActiveHealth.Services
{
    /// <summary>
    /// Maps the wellbeing colour slots onto the brand's palette: texts on the neutral shades, charts,
    /// icons and progress on the brand colour, fast activity on the status colour.
    /// </summary>
    public class DefaultColorMapping : IColorMapping
    {
        private readonly IColorPalette _colorPalette;

        /// <summary>
        /// Creates the mapping for the palette.
        /// </summary>
        public DefaultColorMapping(IColorPalette colorPalette)
        {
            _colorPalette = colorPalette;
        }

        public Color Global_SecondaryTextColor => _colorPalette.NeutralPalette.NeutralDark;

        public Color Global_DisabledTextColor => _colorPalette.NeutralPalette.NeutralBase;

        public Color Dashboard_NavigationTitlePrimaryColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color Base_Tile_Background_Color => _colorPalette.NeutralPalette.NeutralWhite;

        public Color Steps_MenuTile_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color Steps_MenuTile_PrimaryBackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color Steps_MenuTile_SecondaryBackgroundColor => _colorPalette.NeutralPalette.NeutralLightest;

        public Color Steps_MenuTile_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color Steps_MenuTile_IconColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color Movement_MenuTile_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color Movement_MenuTile_PrimaryBackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color Movement_MenuTile_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color Movement_MenuTile_IconColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color ModerateActivity_Tile_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color ModerateActivity_Tile_IconColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color FastActivity_Tile_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color FastActivity_Tile_PrimaryBackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color FastActivity_Tile_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color FastActivity_Tile_SecondaryTextColor => _colorPalette.NeutralPalette.NeutralDark;

        public Color FastActivity_Tile_IconColor => _colorPalette.StatusPalette.SuccessBase;

        public Color Hearing_MenuTile_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color Hearing_MenuTile_SecondaryTextColor => _colorPalette.NeutralPalette.NeutralDark;

        public Color Hearing_MenuTile_PrimaryBackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color Hearing_MenuTile_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color Hearing_MenuTile_IconColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color Hearing_Tile_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color Hearing_Tile_PrimaryBackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color Hearing_Tile_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color Hearing_Tile_SecondaryTextColor => _colorPalette.NeutralPalette.NeutralDark;

        public Color Hearing_Tile_IconColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color TalkTime_MenuTile_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color TalkTime_MenuTile_PrimaryBackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color TalkTime_MenuTile_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color TalkTime_MenuTile_IconColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color TalkTime_Tile_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color TalkTime_Tile_PrimaryBackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color TalkTime_Tile_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color TalkTime_Tile_SecondaryTextColor => _colorPalette.NeutralPalette.NeutralDark;

        public Color TalkTime_Tile_IconColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color StepsDetails_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color StepsDetails_SecondaryTextColor => _colorPalette.NeutralPalette.NeutralDark;

        public Color StepsDetails_Tile_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color StepsDetails_Tile_IconColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color History_Tile_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color History_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color History_SecondaryTextColor => _colorPalette.NeutralPalette.NeutralDark;

        public Color History_Control_BackgroundColor => _colorPalette.NeutralPalette.NeutralLightest;

        public Color History_Period_SelectionColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color History_EstimatedActivityColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color History_AlternateEstimatedActivityColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color History_Steps_Chart_Legend_PrimaryColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color History_ModerateActivity_Chart_Legend_PrimaryColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color History_FastActivity_Chart_Legend_PrimaryColor => _colorPalette.StatusPalette.SuccessBase;

        public Color History_HearingActivity_Chart_Legend_PrimaryColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color History_SocialActivity_Chart_Legend_PrimaryColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color History_GraphButtonGroup_BackgroundColor => _colorPalette.NeutralPalette.NeutralLightest;

        public Color History_GraphAxisColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color History_Graph_BackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color History_Graph_LabelTextColor => _colorPalette.NeutralPalette.NeutralDark;

        public Color History_Graph_Highlighted_LabelTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color History_BaseChart_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color DailyGoals_Tile_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color DailyGoals_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color DailyGoals_TargetSetting_ProgressBackgroundColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color DailyGoals_ProgressBackgroundColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color DailyGoals_ProgressPrimaryTextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color DailyGoals_ThumbColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color DailyGoals_PrimaryBackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color DailyGoals_PrimaryBorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color DailyGoals_PickerBackgroundColor => _colorPalette.NeutralPalette.NeutralLightest;

        public Color DailyGoals_NotSet_PrimaryTextColor => _colorPalette.NeutralPalette.NeutralBase;

        public Color Button_SecondaryBackgroundColor => _colorPalette.NeutralPalette.NeutralLightest;

        public Color Button_TextColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color Button_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color Button_PressedBackgroundColor => _colorPalette.NeutralPalette.NeutralLighter;

        public Color CustomBanner_BackgroundColor => _colorPalette.NeutralPalette.NeutralLightest;

        public Color CustomBannerPurple_BackgroundColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color CustomBanner_TextColor => _colorPalette.NeutralPalette.NeutralBlack;

        public Color WellbeingButton_BackgroundColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color WellbeingButton_TextColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color SwitchOn_Color => _colorPalette.BrandPalette.PrimaryBase;

        public Color SwitchOn_ThumbColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color DataReadout_ProgressBarColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color TargetSettings_EditButton_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

        public Color TargetSettings_Button_TextColor => _colorPalette.NeutralPalette.NeutralWhite;

        public Color Welcome_ImageColor => _colorPalette.BrandPalette.PrimaryBase;

        public Color Welcome_TextColor => _colorPalette.NeutralPalette.NeutralBlack;
    }
}
