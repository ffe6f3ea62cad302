/*
 * Opens the asynchronous remote fitting workflow by handing navigation to the navigation action
 * service. The request is tagged with NavigationSource.InSettings, and the returned task completes
 * when that navigation call completes.
 */
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;

namespace DRALADEX.Sidebar.Services
{
    public class RemoteFineTuningService : Contracts.IRemoteFineTuningService
    {
        private readonly INavigationActionService _navigationActionService;

        public RemoteFineTuningService(INavigationActionService navigationActionService)
        {
            _navigationActionService = navigationActionService;
        }

        public async Task NavigateToAsyncFittingWorkflow()
        {
            await _navigationActionService.NavigateToFittingPageAsync(NavigationSource.InSettings);
        }
    }
}
