/*
 * Supports the modes banner. It navigates to the mode list, records a mode selection as a usage
 * statistic, and builds the fixed list of four favourite-mode candidates with localized titles and
 * image names. It also shows a localized alert with a streaming error title. IsFavoriteMode relies
 * on the candidate list, which is rebuilt on every call, so adding a mode to that list also makes
 * it count as a favourite.
 */
using System.Globalization;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Helpers
{
    internal class ModesBannerViewModelHelper : IModesBannerViewModelHelper
    {
        private readonly INavigationService _navigationService;
        private readonly ILocalizationService _localizationService;
        private readonly IAlertService _alertService;
        private readonly IFeatureTrackingService _featureTrackingService;

        public ModesBannerViewModelHelper(INavigationService navigationService, ILocalizationService localizationService, IAlertService alertService, IFeatureTrackingService featureTrackingService)
        {
            _navigationService = navigationService;
            _localizationService = localizationService;
            _alertService = alertService;
            _featureTrackingService = featureTrackingService;
        }

        public Task NavigateToMyModeList()
        {
            return _navigationService.NavigateAsync("MyModeListView");
        }

        public void TrackMyModeSelection()
        {
            var myModeDataTrackingEvent = new DataTrackingEvent("MyMode");
            // Boolean.ToString ignores the format provider, so the recorded value is always
            // "True".
            myModeDataTrackingEvent.Add("MyModeSelected", true.ToString(CultureInfo.CurrentCulture));
            _featureTrackingService.TrackEvent(DataTrackingContext.UsageStatistics, myModeDataTrackingEvent);
        }

        /// <summary>
        /// Returns a new list on each call, always in the order Music, Active, Comfort, Relax. Each
        /// entry carries a localized title plus an active and a passive image name, and titles are
        /// localized again on every call. Comfort uses the silent_mode image pair.
        /// </summary>
        public IList<MyModeModel> GetCandidatesOfFavoriteModes()
        {
            return
            [
                CreateMyModeModel(TemporaryHearingInstrumentSetting.Mode_Music, _localizationService.GetLocalizedString("MyMode_Music_Title"), "music_mode_active", "music_mode_passive"),
                CreateMyModeModel(TemporaryHearingInstrumentSetting.Mode_Active, _localizationService.GetLocalizedString("MyMode_Active_Title"), "active_mode_active", "active_mode_passive"),
                CreateMyModeModel(TemporaryHearingInstrumentSetting.Mode_Comfort, _localizationService.GetLocalizedString("MyMode_Comfort_Title"), "silent_mode_active", "silent_mode_passive"),
                CreateMyModeModel(TemporaryHearingInstrumentSetting.Mode_Relax, _localizationService.GetLocalizedString("MyMode_Relax_Title"), "relax_mode_active", "relax_mode_passive"),
            ];
        }

        /// <summary>
        /// Thin factory kept static because it uses no instance state.
        /// </summary>
        private static MyModeModel CreateMyModeModel(TemporaryHearingInstrumentSetting myMode, string title, string activeImage, string passiveImage)
        {
            return new MyModeModel(myMode, title, activeImage, passiveImage);
        }

        public Task ShowStreamingOngoingDialog(string message)
        {
            // The incoming message is a resource key and is replaced by its localized text. The
            // title and button texts come from fixed keys, and the alert service's task is
            // returned without awaiting.
            message = _localizationService.GetLocalizedString(message);
            var title = _localizationService.GetLocalizedString("UnavailableStreaming_Error_Title");
            var ok = _localizationService.GetLocalizedString("Ok");
            return _alertService.CreateAlert(message, title, ok);
        }

        public bool IsFavoriteMode(TemporaryHearingInstrumentSetting mode)
        {
            // A mode counts as favourite only if it matches one of the four candidates. Each check
            // rebuilds the list, which costs four localization lookups.
            return GetCandidatesOfFavoriteModes().FirstOrDefault(x => x.MyMode == mode) is not null;
        }
    }
}
