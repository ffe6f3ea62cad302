/*
 * Reacts to an incoming app link string by navigating to the fitting page when the link targets
 * this app's fitting path. HandleAppLinkRequest does the text match, then
 * NavigateToAsyncRemoteFittingPage checks the current pairing type and runs the navigation on the
 * UI thread. A link that fails either check is ignored and produces no error.
 */
using Component.Contracts;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;
using DRALADEX.Core.Services.Bootstrapper;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using System;
using System.Linq;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.AppLink
{
    public class AppLinkService : IAppLinkService
    {
        private readonly IUiThreadService _uiThreadService;
        private readonly INavigationActionService _navigationActionService;
        public AppLinkService(IUiThreadService uiThreadService, INavigationActionService navigationActionService)
        {
            _uiThreadService = uiThreadService;
            _navigationActionService = navigationActionService;
        }
        public async Task HandleAppLinkRequest(string dataString)
        {
            var appLinkType = $"{AppLinkConstants.AppDomain}/{AppLinkConstants.AsyncRemoteFittingPath}/{AppRecordConfig.AppRecord}";
            if (!string.IsNullOrEmpty(dataString) && dataString.Contains(appLinkType, StringComparison.InvariantCultureIgnoreCase))
            {
                await NavigateToAsyncRemoteFittingPage();
            }
        }

        private async Task NavigateToAsyncRemoteFittingPage()
        {
            var foundationConfigurationManager = BasicLocator.CurrentBasic.Resolve<IFoundationConfigurationManager>();
            // Only users paired for asynchronous remote fitting are navigated; any other pairing
            // type drops the link.
            if (foundationConfigurationManager.PairingType == Component.Contracts.Models.PairingType.AsyncronousRemoteFittingUser)
            {
                await _uiThreadService.ExecuteOnUiThread(async () =>
                {
                    await _navigationActionService.NavigateToFittingPageAsync(NavigationSource.AppLink);
                });
            }
        }
    }
}
