/*
 * Defines the Zalvovio private-label brand: color strings keyed by color name, feature switches, a
 * palette, identity values and metadata, all fixed in code. Most colors come from five private
 * constants, so one edit can recolor many keys. Construction calls AddMetaDataEntries, which reads
 * readonly fields already set by their initializers and hands each value to AddMetaData. Its map
 * differs from Dravenia's in a few entries, such as PrimaryBackgroundControlsColor "#C1C1C1",
 * StatusSuccessBaseColor "#00B30F" and BrandWelcomeTextColor taking PrimaryAppColor, and its
 * switches include IsRunDevice and IsSoundBalanceEnabled.
 */
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Constants;
using Component.Branding.Abstractions.Enums;
using Component.Branding.Abstractions.Models;
using Component.Branding.Brands.ColorPalettes.PrivateLabel;
using Component.Branding.Brands.Constants;
using Component.Branding.Brands.Enums;
using System.Collections.Generic;

namespace Component.Branding.Brands.PrivateLabel
{
    /// <summary>
    /// Zalvovio.
    /// </summary>
    public class Zalvovio : BasePrivateLabel
    {
        #region Constants

        /// <summary>
        /// Gray feeding the PrimaryAppColor key and many others, for example TertiaryAppColor,
        /// OnBoardingAccentColor, HiSelectionHighlightColor, ConsentImageColor and
        /// BrandWelcomeTextColor; keys given a literal hex string ignore it.
        /// </summary>
        private const string PrimaryAppColor = "#595857";

        /// <summary>
        /// White; it drives PrimaryTextColor, OnBoardingBackgroundColor, HomeScreenBackgroundColor,
        /// PrimaryBorderColor, WhiteColor and other keys whose names do not mention it, so check
        /// every use in Colors before editing.
        /// </summary>
        private const string SecondaryAppColor = "#FFFFFF";

        /// <summary>
        /// Black, taken by PrimaryContentColor and by text and icon keys such as
        /// WelcomeScreenButtonTextColor, HighlightedColor, DialogAndPopUpPageIconColor and
        /// CountryPickerTextColor.
        /// </summary>
        private const string PrimaryContentColor = "#000000";

        /// <summary>
        /// Light gray background behind the PrimaryAppBackgroundColor, NavigationBarColor,
        /// PrimaryContentBackground, SecondaryBorderColor and DialogAndPopupColor keys.
        /// </summary>
        private const string PrimaryAppBackgroundColor = "#F1F1F1";

        /// <summary>
        /// Dark gray shared by SliderMaxTrackColor, ProgramIconColor, NeutralDarkColor,
        /// ConsentContentTextColor and the rating option keys. Each Colors key must stay unique,
        /// whether it comes from ColorName.ToString() or a literal, or every read of the property
        /// throws ArgumentException from Add.
        /// </summary>
        private const string DarkGray = "#515151";

        #endregion

        #region Fields

        /// <summary>
        /// Read by AddMetaDataEntries during construction; the inline initializer runs before the
        /// constructor body, so the metadata gets 25 and not 0.
        /// </summary>
        private readonly int _appStartThreshold = 25;

        /// <summary>
        /// Contains just ZalvovioCloud, matching BrandInfo.DisplayId; the set itself becomes the
        /// TelecareBrandDisplayIds metadata value.
        /// </summary>
        private readonly HashSet<BrandDisplayId> _telecareBrandDisplayIds = new HashSet<BrandDisplayId>
        {
            BrandDisplayId.ZalvovioCloud
        };

        /// <summary>
        /// Sent as VolumeStartCountThreshold; moving its assignment into the constructor after the
        /// AddMetaDataEntries call would leave the metadata with 0.
        /// </summary>
        private readonly int _volumeStartCountThreshold = 340;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Zalvovio"/> class.
        /// </summary>
        public Zalvovio()
        {
            // Fills in the metadata as soon as the object exists; field initializers and the base
            // constructor have finished by now, so all fields read here are set.
            AddMetaDataEntries();
        }

        #endregion

        #region Members

        /// <inheritdoc />
        public override IDictionary<string, string> Colors => new Dictionary<string, string>
        {
            { ColorName.BlueToothSwitchOnColor.ToString(), "#34C759" },
            { ColorName.BlueToothSwitchOffColor.ToString(), "#CFCFCF" },
            { ColorName.PrimaryContentColor.ToString(), PrimaryContentColor },
            { ColorName.PrimaryTextColor.ToString(), SecondaryAppColor },
            { ColorName.PrimaryAppColor.ToString(), PrimaryAppColor },
            { ColorName.SecondaryAppColor.ToString(), SecondaryAppColor },
            { ColorName.TertiaryAppColor.ToString(), PrimaryAppColor },
            { ColorName.ControlEventsColor.ToString(), "#6F6F6E" },
            { ColorName.PrimaryContentTextColor.ToString(), "#333333" },
            { ColorName.PrimaryBackgroundControlsColor.ToString(), "#C1C1C1" },
            { ColorName.WelcomeScreenTextColor.ToString(), SecondaryAppColor },
            { ColorName.WelcomeScreenButtonColor.ToString(), "#6BB1E1" },
            { ColorName.WelcomeScreenButtonTextColor.ToString(), PrimaryContentColor },
            { ColorName.WelcomeScreenCheckBoxColor.ToString(), PrimaryAppColor },
            { ColorName.HiSelectionHighlightColor.ToString(), PrimaryAppColor },
            { ColorName.OnBoardingBackgroundColor.ToString(), SecondaryAppColor },
            { ColorName.OnBoardingTextColor.ToString(), PrimaryContentColor },
            { ColorName.OnBoardingAccentColor.ToString(), PrimaryAppColor },
            { ColorName.OnBoardingIconBackgroundColor.ToString(), PrimaryAppColor },
            { ColorName.OnBoardingAppBackgroundColor.ToString(), "#00FFFFFF" },
            { ColorName.PrimaryAppBackgroundColor.ToString(), PrimaryAppBackgroundColor },
            { ColorName.NavigationBarColor.ToString(), PrimaryAppBackgroundColor },
            { ColorName.NavigationBarTextColor.ToString(), PrimaryContentColor },
            { ColorName.DhSliderTrackColor.ToString(), "#A9A9A9" },
            { "RatingAlertBackgroundColor", "#5566ed" },
            { ColorName.ProgressBarUnfinishedColor.ToString(), "#D5D5D5" },
            { ColorName.StatusErrorBaseColor.ToString(), "#AF2D2D" },
            { ColorName.TertiaryBorderColor.ToString(), "#D6D6D6" },
            { ColorName.RatingIconDefaultColor.ToString(), "#AAAAAA" },
            { ColorName.StatusSuccessBaseColor.ToString(), "#00B30F" },
            { ColorName.DhThumbFillColor.ToString(), PrimaryAppColor },
            { ColorName.DhThumbBorderColor.ToString(), "#848484" },
            { ColorName.DhThumbShadowColor.ToString(), "#33000000" },
            { ColorName.ActiveBackgroundColor.ToString(), PrimaryAppColor },
            { ColorName.ActiveBackgroundColorLight.ToString(), "#AFAFAD" },
            { ColorName.ActiveTextColor.ToString(), SecondaryAppColor },
            { ColorName.PrimaryContentBackground.ToString(), PrimaryAppBackgroundColor },
            { ColorName.SecondaryContentBackground.ToString(), SecondaryAppColor},
            { ColorName.SliderTextColor.ToString(), SecondaryAppColor },
            { ColorName.SliderMaxTrackColor.ToString(), DarkGray },
            { ColorName.SliderMinTrackColor.ToString(), PrimaryAppColor },
            { ColorName.HighlightedColor.ToString(), PrimaryContentColor },
            { ColorName.ProgramIconColor.ToString(), DarkGray },
            { ColorName.PrimaryBorderColor.ToString(), SecondaryAppColor },
            { ColorName.SecondaryBorderColor.ToString(), PrimaryAppBackgroundColor },
            { ColorName.StatusWarningColor.ToString(), "#FFD961" },
            { ColorName.TertiaryContentBackground.ToString(), SecondaryAppColor },
            { ColorName.RatingOptionsTextColor.ToString(), SecondaryAppColor },
            { ColorName.RatingOptionsBorderColor.ToString(), DarkGray },
            { ColorName.RatingOptionsBackgroundColor.ToString(), DarkGray },
            { ColorName.RatingOptionsUnSelectedColor.ToString(), DarkGray },
            { ColorName.ChatSendButtonColor.ToString(), SecondaryAppColor },
            { ColorName.ChatSendButtonBackgroundColor.ToString(), PrimaryAppColor },
            { ColorName.HighLightedTodaysColor.ToString(), "#D6D6D6" },
            { ColorName.UserChatBubbleColor.ToString(), "#615E66" },
            { ColorName.ListSeperator.ToString(), "#D6D6D6" },
            { "ConnectionHeaderBackgroundColor", "#C1C1C1" },
            { ColorName.HomeScreenBackgroundColor.ToString(), SecondaryAppColor },
            { ColorName.ListBackgroundColor.ToString(), SecondaryAppColor },
            { ColorName.PrimaryShadow.ToString(), "#A8A8A8" },
            { ColorName.SecondaryShadow.ToString(), "#848484" },
            { ColorName.ItemSeparatorColor.ToString(), "#D5D5D5" },
            { ColorName.NeutralDarkColor.ToString(), DarkGray },
            { ColorName.ActiveBorderColor.ToString(), "#202020" },
            { ColorName.DialogAndPopUpPageIconColor.ToString(), PrimaryContentColor },
            { "ConsentContentTextColor", DarkGray },
            { "IconColor", PrimaryContentColor },
            { "CountryPickerBorderColor", "#AAAAAA" },
            { "CountryPickerBackgroundColor", SecondaryAppColor },
            { "CountrySearchBackgroundColor", SecondaryAppColor },
            { "CountrySearchBarBackgroundColor", "#efeff0" },
            { "CountrySearchBarTextColor", "#a0a0a3" },
            { "ConsentSwitchBackgrundColor", SecondaryAppColor },
            { "ConsentSwitchToggleOffColor", "#D3D3D6" },
            { "ConsentImageColor", PrimaryAppColor },
            { "WhiteColor", SecondaryAppColor },
            { "PrivacyManagementSettingsListColor", SecondaryAppColor },
            { "ConsentButtonBackgroundColor", SecondaryAppColor },
            { "LanguageSearchBarBackgroundColor", "#e2e2e3" },
            { "DialogAndPopupColor", PrimaryAppBackgroundColor },
            { "CountryPickerTextColor", PrimaryContentColor },
            { "BrandWelcomeTextColor", PrimaryAppColor },
            { "BoxShadow", "#A8A8A8" },
        };

        /// <inheritdoc />
        public override IDictionary<string, bool> ToggleFeatures => new Dictionary<string, bool>
        {
            { ToggleFeatureConstantKeys.IsRunDevice, true },
            { ToggleFeatureConstantKeys.IsSoundBalanceEnabled, true },
            { ToggleFeatureConstantKeys.ShowBrandSelectionPage, true },
            { ToggleFeatureConstantKeys.CeMarking, true },
            { ToggleFeatureConstantKeys.UserCanDecoupleVolumeSlider, true },
            { ToggleFeatureConstantKeys.SendLogs, false },
            { ToggleFeatureConstantKeys.HandsFree, false },
            { ToggleFeatureConstantKeys.CallControl, true },
            { ToggleFeatureConstantKeys.UserGuide, true },
            { ToggleFeatureConstantKeys.UserRatingRequest, true },
            { ToggleFeatureConstantKeys.TinnitusControlWaves, true },
            { ToggleFeatureConstantKeys.SoundBalanceControlWaves, true }
        };

        /// <inheritdoc />
        public override IColorPalette ColorPalette => ZalvovioPalette.ColorPalette;

        /// <inheritdoc />
        public override BrandInfo BrandInfo => new BrandInfo
        {
            BrandIdentifier = 6,
            DisplayId = BrandDisplayId.ZalvovioCloud,
            AppRecord = 5,
            BrandDisplayName = "Zalvovio"
        };

        /// <summary>
        /// Adds the meta data entries.
        /// </summary>
        public void AddMetaDataEntries()
        {
            // Fixed literal for the iOS rating id, independent of the brand identity values.
            AddMetaData(MetaDataConstantKeys.RateTheAppiOSId, "id0000000000");
            // A bool entry; the other entries below pass a set, a mail mapping and ints, so
            // AddMetaData accepts mixed value types.
            AddMetaData(MetaDataConstantKeys.IsDefaultBrand, false);
            // The field's set instance is passed, created once per Zalvovio object.
            AddMetaData(MetaDataConstantKeys.TelecareBrandDisplayIds, _telecareBrandDisplayIds);
            // Shares the PrivateLabel support mail mapping, so edits to that mapping affect this
            // brand as well as any other brand that passes it.
            AddMetaData(MetaDataConstantKeys.SalesMarketMailIds, CountryToSupportMailMappings.PrivateLabel);
            // Passes 25 from the field.
            AddMetaData(MetaDataConstantKeys.AppStartCountThreshold, _appStartThreshold);
            // Passes 340 from the field.
            AddMetaData(MetaDataConstantKeys.VolumeStartCountThreshold, _volumeStartCountThreshold);
        }

        #endregion
    }
}
