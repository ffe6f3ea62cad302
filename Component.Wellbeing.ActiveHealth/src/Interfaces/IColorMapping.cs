/*
 * Declares the color palette contract for the wellbeing screens as read-only System.Drawing
 * colors, grouped by screen, tile and control. IThemeProvider exposes the active implementation.
 * Groups do not share one fixed set of roles: the moderate activity tile has only border and icon
 * colors, while the fast activity tile adds a background and two text colors. Code must not assume
 * that a role exists for every group.
 */
using System.Drawing;
using Component.Branding.Abstractions;

namespace Component.Wellbeing.ActiveHealth.Interfaces
{
    /// <summary>
    /// Extends IComponentColorMapping, so an implementation must satisfy that base contract as well
    /// as every getter declared below.
    /// </summary>
    public interface IColorMapping : IComponentColorMapping
    {
        /* General Colors */
        Color Global_SecondaryTextColor { get; }
        Color Global_DisabledTextColor { get; }

        // Dashboard 

        Color Dashboard_NavigationTitlePrimaryColor { get; }

        /// <summary>
        /// This is the one tile background with no screen prefix. Groups such as the moderate
        /// activity tile declare no background of their own.
        /// </summary>
        Color Base_Tile_Background_Color { get; }

        /* Steps Tile */
        Color Steps_MenuTile_PrimaryTextColor { get; }
        /// <summary>
        /// The steps menu tile is the only tile group with both a primary and a secondary
        /// background color.
        /// </summary>
        Color Steps_MenuTile_PrimaryBackgroundColor { get; }
        Color Steps_MenuTile_SecondaryBackgroundColor { get; }
        Color Steps_MenuTile_BorderColor { get; }
        Color Steps_MenuTile_IconColor { get; }

        /* Movement Tile */
        Color Movement_MenuTile_PrimaryTextColor { get; }
        Color Movement_MenuTile_PrimaryBackgroundColor { get; }
        Color Movement_MenuTile_BorderColor { get; }
        Color Movement_MenuTile_IconColor { get; }

        /* Moderate Activity Tile */
        Color ModerateActivity_Tile_BorderColor { get; }
        Color ModerateActivity_Tile_IconColor { get; }

        /* Fast Activity Tile */
        Color FastActivity_Tile_BorderColor { get; }
        Color FastActivity_Tile_PrimaryBackgroundColor { get; }
        Color FastActivity_Tile_PrimaryTextColor { get; }
        Color FastActivity_Tile_SecondaryTextColor { get; }
        Color FastActivity_Tile_IconColor { get; }

        /* Hearing Menu Tile */
        Color Hearing_MenuTile_PrimaryTextColor { get; }
        Color Hearing_MenuTile_SecondaryTextColor { get; }
        Color Hearing_MenuTile_PrimaryBackgroundColor { get; }
        Color Hearing_MenuTile_BorderColor { get; }

        Color Hearing_MenuTile_IconColor { get; }

        /* Hearing Tile */
        Color Hearing_Tile_BorderColor { get; }
        /// <summary>
        /// Hearing has separate menu-tile and tile groups with parallel roles, so changing one
        /// leaves the other untouched. Talk time follows the same split.
        /// </summary>
        Color Hearing_Tile_PrimaryBackgroundColor { get; }
        Color Hearing_Tile_PrimaryTextColor { get; }
        Color Hearing_Tile_SecondaryTextColor { get; }
        Color Hearing_Tile_IconColor { get; }

        /* Talk Time Menu Tile */
        Color TalkTime_MenuTile_PrimaryTextColor { get; }
        Color TalkTime_MenuTile_PrimaryBackgroundColor { get; }
        Color TalkTime_MenuTile_BorderColor { get; }
        Color TalkTime_MenuTile_IconColor { get; }

        /* Talk Time Tile */
        Color TalkTime_Tile_BorderColor { get; }
        Color TalkTime_Tile_PrimaryBackgroundColor { get; }
        Color TalkTime_Tile_PrimaryTextColor { get; }
        Color TalkTime_Tile_SecondaryTextColor { get; }
        Color TalkTime_Tile_IconColor { get; }

        /* Steps Series */
        Color StepsDetails_PrimaryTextColor { get; }
        Color StepsDetails_SecondaryTextColor { get; }
        Color StepsDetails_Tile_BorderColor { get; }
        Color StepsDetails_Tile_IconColor { get; }

        /* History Page*/
        Color History_Tile_BorderColor { get; }
        Color History_PrimaryTextColor { get; }
        Color History_SecondaryTextColor { get; }
        Color History_Control_BackgroundColor { get; }
        Color History_Period_SelectionColor { get; }
        /// <summary>
        /// The estimated-activity color and its alternate are distinct entries, so an
        /// implementation may give them different values.
        /// </summary>
        Color History_EstimatedActivityColor { get; }
        Color History_AlternateEstimatedActivityColor { get; }
        /// <summary>
        /// There are five legend colors, one per charted series, and they are independent of the
        /// tile colors for the same activity.
        /// </summary>
        Color History_Steps_Chart_Legend_PrimaryColor { get; }
        Color History_ModerateActivity_Chart_Legend_PrimaryColor { get; }
        Color History_FastActivity_Chart_Legend_PrimaryColor { get; }
        Color History_HearingActivity_Chart_Legend_PrimaryColor { get; }
        Color History_SocialActivity_Chart_Legend_PrimaryColor { get; }
        Color History_GraphButtonGroup_BackgroundColor { get; }
        Color History_GraphAxisColor { get; }
        Color History_Graph_BackgroundColor { get; }
        Color History_Graph_LabelTextColor { get; }
        /// <summary>
        /// Highlighted graph labels get their own text color, separate from
        /// History_Graph_LabelTextColor.
        /// </summary>
        Color History_Graph_Highlighted_LabelTextColor { get; }
        Color History_BaseChart_PrimaryTextColor { get; }

        /* Daily Goals Page */
        Color DailyGoals_Tile_BorderColor { get; }
        Color DailyGoals_PrimaryTextColor { get; }
        /// <summary>
        /// Target-setting progress has its own background, distinct from the general daily goals
        /// progress background below.
        /// </summary>
        Color DailyGoals_TargetSetting_ProgressBackgroundColor { get; }
        Color DailyGoals_ProgressBackgroundColor { get; }
        Color DailyGoals_ProgressPrimaryTextColor { get; }
        Color DailyGoals_ThumbColor { get; }
        Color DailyGoals_PrimaryBackgroundColor { get; }
        Color DailyGoals_PrimaryBorderColor { get; }
        Color DailyGoals_PickerBackgroundColor { get; }
        /// <summary>
        /// Text color for the not-set state, kept apart from DailyGoals_PrimaryTextColor.
        /// </summary>
        Color DailyGoals_NotSet_PrimaryTextColor { get; }

        /* Button */
        /* Secondary button cannot be styled independetly becuase secondary button cannot be overwritten easily */
        /* Button control will read the colors */
        Color Button_SecondaryBackgroundColor { get; }
        Color Button_TextColor { get; }
        Color Button_BorderColor { get; }
        Color Button_PressedBackgroundColor { get; }

        /* Component Banner Related Colors */
        Color CustomBanner_BackgroundColor { get; }
        /// <summary>
        /// An alternative banner background. Both banner backgrounds share the single
        /// CustomBanner_TextColor, so that text color has to read well on either.
        /// </summary>
        Color CustomBannerPurple_BackgroundColor { get; }
        Color CustomBanner_TextColor { get; }

        /* Component Button Related Colors */
        Color WellbeingButton_BackgroundColor { get; }
        Color WellbeingButton_TextColor { get; }

        /* Settings Page */
        Color SwitchOn_Color { get; }
        /// <summary>
        /// Only the on state of the switch has colors here, for the track and the thumb, and there
        /// is nothing for the off state.
        /// </summary>
        Color SwitchOn_ThumbColor { get; }

        /* Data Update Controls */
        Color DataReadout_ProgressBarColor { get; }

        /* Target Settings */
        Color TargetSettings_EditButton_BorderColor { get; }
        /// <summary>
        /// The edit button border and the button text are the only target settings entries.
        /// </summary>
        Color TargetSettings_Button_TextColor { get; }

        /* Welcome */
        Color Welcome_ImageColor { get; }
        Color Welcome_TextColor { get; }
    }
}
