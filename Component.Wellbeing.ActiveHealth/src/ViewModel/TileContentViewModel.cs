using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    /// <summary>
    /// Content of one dashboard tile: today's value of an activity and an info popup explaining it.
    /// </summary>
    public abstract class TileContentViewModel : ViewModelBase
    {
        private readonly IPopupNavigationService _popupNavigationService;
        private readonly IWellbeingDataTrackingService _wellbeingDataTrackingService;
        private TileType _tileType;
        private Activity _activityType;

        /// <summary>
        /// Creates the tile content.
        /// </summary>
        protected TileContentViewModel(
            IUiThreadService uiThreadService,
            ILocalizationService localizationService,
            IPopupNavigationService popupNavigationService,
            InfoPopupViewModel infoPopupViewModel,
            IWellbeingDataTrackingService wellbeingDataTrackingService) : base(uiThreadService)
        {
            LocalizationService = localizationService;
            _popupNavigationService = popupNavigationService;
            InfoPopupViewModel = infoPopupViewModel;
            _wellbeingDataTrackingService = wellbeingDataTrackingService;
            ShowInfoPopupCommand = new AsyncCommand<InfoPopupType>(ShowInfoPopup);
        }

        /// <summary>
        /// The tile this content belongs to.
        /// </summary>
        public TileType TileType
        {
            get => _tileType;
            set => SetValue(ref _tileType, value);
        }

        /// <summary>
        /// The activity the tile shows.
        /// </summary>
        public Activity ActivityType
        {
            get => _activityType;
            set => SetValue(ref _activityType, value);
        }

        /// <summary>
        /// Fills and shows the info popup for the given type.
        /// </summary>
        public IAsyncCommand<InfoPopupType> ShowInfoPopupCommand { get; }

        /// <summary>
        /// Texts of the tile and its popup.
        /// </summary>
        protected ILocalizationService LocalizationService { get; }

        /// <summary>
        /// The popup the info icon opens.
        /// </summary>
        protected InfoPopupViewModel InfoPopupViewModel { get; }

        /// <summary>
        /// Shows the activity of the given data.
        /// </summary>
        public abstract Task Update(WellbeingData wellbeingData);

        /// <summary>
        /// Sets the popup's title and content; derived tiles set their own texts.
        /// </summary>
        protected virtual Task InitializeInfoPopupViewModel(InfoPopupType infoPopupType) => Task.CompletedTask;

        private async Task ShowInfoPopup(InfoPopupType infoPopupType)
        {
            await InitializeInfoPopupViewModel(infoPopupType);
            await _popupNavigationService.ShowPopupAsync(NavigationPaths.InfoPopup, InfoPopupViewModel);
            await _wellbeingDataTrackingService.TrackEvent("WellbeingActiveHealth", new Dictionary<string, object>
            {
                { "ActiveHealthInfoPopupShown", $"{TileType} {infoPopupType}" }
            });
        }
    }
}
