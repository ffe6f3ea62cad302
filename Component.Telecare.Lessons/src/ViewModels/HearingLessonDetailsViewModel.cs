using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Http.Services.HttpManager;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Lessons.Models;
using Component.Telecare.Lessons.Services.Interfaces;

namespace Component.Telecare.Lessons.ViewModels;

/// <summary>
/// A lesson's page: shows the lesson handed over and takes the wearer's rating.
/// </summary>
public partial class HearingLessonDetailsViewModel(IHearingLessonDataRepository hearingLessonDataRepository, INavigationService navigationService,
    IDialogService dialogService, ILocalizationService localizationService) : ObservableObject, INavigableTo
{
    [ObservableProperty]
    private HearingLessonDetail _hearingLessonDetail;

    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    public Task OnNavigatedTo(INavigationParameters parameters)
    {
        if (parameters?.TryGetValue("HearingLessonDetails", out HearingLessonDetail lessonDetail) == true)
        {
            HearingLessonDetail = lessonDetail;
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// A rating the backend took marks the lesson rated and goes back to the list; a failure shows
    /// its error dialog.
    /// </summary>
    [RelayCommand]
    private async Task SubmitRating(Rating rating)
    {
        var resultState = await hearingLessonDataRepository.SubmitRating(new HearingLessonRating { LessonId = HearingLessonDetail.LessonId, Rating = rating });
        if (resultState == HttpOperationResultState.Ok)
        {
            HearingLessonDetail.IsRated = true;
            await navigationService.GoBackAsync();
            return;
        }

        var errorMessage = HttpErrorCodeMapper.ErrorCodeToMessageMapping[resultState];
        await dialogService.ShowDialog(dialogService.CreateDialog()
            .WithTitle(localizationService.GetLocalizedString(errorMessage.Title))
            .WithMessage(localizationService.GetLocalizedString(errorMessage.Message))
            .WithPopup(PopupType.Error)
            .Build());
    }
}
