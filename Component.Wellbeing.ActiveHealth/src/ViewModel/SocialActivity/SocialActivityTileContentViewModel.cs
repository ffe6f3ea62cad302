/*
 * Shows today's social-activity level on a dashboard tile with a progress bar scaled to a maximum
 * of 4. Update reads the day record from the supplied data, defaulting to 0, and passes it to the
 * progress bar. The info popup gets the shared base setup and then a social-specific title and
 * text.
 */
using System.Threading.Tasks;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;

namespace Component.Wellbeing.ActiveHealth.ViewModel.SocialActivity;

public class SocialActivityTileContentViewModel : TileContentViewModel
{
    private const int SocialActivityMaxProgressValue = 4;
    private int _level;
    private ProgressBarViewModel _progressBarViewModel;
    
    public int Level
    {
        get => _level;
        set => SetValue(ref _level, value);
    }
    
    public ProgressBarViewModel ProgressBarViewModel
    {
        get => _progressBarViewModel;
        set => SetValue(ref _progressBarViewModel, value);
    }
    
    public SocialActivityTileContentViewModel(
        IUiThreadService uiThreadService, 
        ILocalizationService localizationService, 
        IPopupNavigationService popupNavigationService, 
        InfoPopupViewModel infoPopupViewModel, 
        ProgressBarViewModel progressBarViewModel,
        IWellbeingDataTrackingService wellbeingDataTrackingService) : base(
            uiThreadService, 
            localizationService, 
            popupNavigationService, 
            infoPopupViewModel, 
            wellbeingDataTrackingService)
    {
        TileType = TileType.SocialActivity;
        ActivityType = Activity.Social;
        ProgressBarViewModel = progressBarViewModel;
    }
    
    public override Task Update(WellbeingData wellbeingData)
    {
        // Null data leaves the current level and progress bar untouched.
        if (wellbeingData == null)
        {
            return Task.CompletedTask;
        }
        
        // A missing day record counts as level 0, so the bar shows empty rather than keeping an
        // old value.
        Level = wellbeingData.ForActualPeriod(ActualPeriod.Day, Activity.Social)?.Level ?? 0;
        // The progress bar is optional and only updated when present.
        ProgressBarViewModel?.Update(Level, SocialActivityMaxProgressValue);
        return Task.CompletedTask;
    }
    
    protected override async Task InitializeInfoPopupViewModel(InfoPopupType infoPopupType)
    {
        // The base setup runs first so the social-specific title and content set below are applied
        // after it.
        await base.InitializeInfoPopupViewModel(infoPopupType);
        InfoPopupViewModel.InitializeInfoPopup(
            title: LocalizationService
                .GetLocalizedString("Wellbeing_Social_Info_Title"), 
            content: LocalizationService
                .GetLocalizedString("Wellbeing_Social_Info_Content"));
    }
}
