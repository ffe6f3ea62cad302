/*
 * Decides which page the user sees when opening a remote fitting. It reports the navigation source
 * to data collection in the background and asks the backend for the fitting metadata. It then goes
 * either to the error page with an error type or to the new-update page with the source. The error
 * type travels through the _errorType field, which the check method sets before returning true and
 * the navigation method reads right after, so the two must run in that order.
 */
using Component.Contracts;
using Component.Core.Navigation;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;
using AsyncAwaitBestPractices;

namespace Component.Telecare.AsyncRemoteFitting.Services;

public class NavigationActionService : INavigationActionService
{
    private readonly IAsyncWebClient _asyncWebClient;
    private readonly INavigationService _navigationService;
    private readonly IAsyncFittingDataCollectionService _asyncFittingDataCollectionService;

    /// <summary>
    /// Only meaningful right after IsFittingSettingsAlreadyAppliedOrDeleted returned true, and it
    /// keeps its last value between calls.
    /// </summary>
    private ErrorType _errorType;

    public NavigationActionService(
        IAsyncWebClient asyncWebClient,
        INavigationService navigationService,
        IAsyncFittingDataCollectionService asyncFittingDataCollectionService
    )
    {
        _asyncWebClient = asyncWebClient;
        _navigationService = navigationService;
        _asyncFittingDataCollectionService = asyncFittingDataCollectionService;
    }

    public async Task NavigateToFittingPageAsync(NavigationSource navigationSource)
    {
        NavigationParameters Parameters = new NavigationParameters();

        // Not awaited, so the tracking call does not delay the metadata check or the navigation.
        TrackAsyncFittingNavigationSource(navigationSource).SafeFireAndForget();

        if (await IsFittingSettingsAlreadyAppliedOrDeleted())
        {
            Parameters.Add("ErrorType", _errorType);
            await _navigationService.NavigateAsync(NavigationPaths.ErrorPage, Parameters);
        }
        else
        {
            Parameters.Add("NavigationSource", navigationSource);
            await _navigationService.NavigateAsync(NavigationPaths.NewUpdateAvailablePage, Parameters);
        }
    }

    private async Task<bool> IsFittingSettingsAlreadyAppliedOrDeleted()
    {
        var response = await _asyncWebClient.GetFittingMetadata();

        // Any result other than OK or NotFound, such as the PreconditionFailed the web client
        // returns after an exception, counts as an unknown error and sends the user to the error
        // page.
        if (response.ResultState != Http.Services.HttpManager.HttpOperationResultState.OK && response.ResultState != Http.Services.HttpManager.HttpOperationResultState.NotFound)
        {
            _errorType = ErrorType.Unknown;
            return true;
        }

        // NotFound is treated as a used file. In that case Content is empty and there is no file
        // status to track.
        if (response.ResultState == Http.Services.HttpManager.HttpOperationResultState.NotFound || response.Content.FittingApplied || response.Content.FittingDeleted)
        {
            if (response.Content != null)
            {
                await TrackFittingFileStatus(response.Content);
            }

            _errorType = ErrorType.UsedFile;
            return true;
        }

        // Reached only for an OK response whose file is neither applied nor deleted, which leads
        // to the new-update page.
        return false;
    }

    private async Task TrackFittingFileStatus(FittingMetaData fittingMetaData)
    {
        var dataDictionary = new Dictionary<string, object>
        {
            { DataTrackingFieldNames.IsFileDeleted, fittingMetaData.FittingDeleted },
            { DataTrackingFieldNames.IsFileAlreadyApplied, fittingMetaData.FittingApplied },
        };

        await _asyncFittingDataCollectionService.TrackFittingData(dataDictionary);
    }

    private async Task TrackAsyncFittingNavigationSource(NavigationSource navigationSource)
    {
        var dataDictionary = new Dictionary<string, object>
        {
            { DataTrackingFieldNames.NavigationSource, navigationSource.ToString() },
        };

        await _asyncFittingDataCollectionService.TrackFittingData(dataDictionary);
    }
}
