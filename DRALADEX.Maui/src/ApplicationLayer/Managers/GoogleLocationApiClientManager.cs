using System;
using System.Threading.Tasks;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using DRALADEX.Maui.ApplicationLayer.Utilities;

namespace DRALADEX.Maui.ApplicationLayer.Managers
{
    /// <summary>
    /// Checks the location settings through a Play Services client for the location API and raises
    /// the answer as a status result.
    /// </summary>
    public class GoogleLocationApiClientManager : IGoogleLocationApiClientManager
    {
        private GoogleApiClient _googleApiClient;

        /// <inheritdoc />
        public event EventHandler<CustomEventArguments> LocationStatusResultEventHandler;

        /// <inheritdoc />
        public async Task ConnectToLocationStatusApi()
        {
            var googleApiClient = new GoogleApiClient.Builder(global::Android.App.Application.Context)
                .AddApi(LocationServices.API)
                .Build();
            _googleApiClient = googleApiClient;
            googleApiClient.Connect();

            var locationSettingsRequest = new LocationSettingsRequest.Builder()
                .AddLocationRequest(LocationRequest.Create().SetPriority(LocationRequest.PriorityHighAccuracy))
                .Build();
            var locationSettingsResult = await LocationServices.SettingsApi.CheckLocationSettingsAsync(googleApiClient, locationSettingsRequest);
            LocationStatusResultEventHandler?.Invoke(this, new CustomEventArguments(locationSettingsResult));
        }

        /// <inheritdoc />
        public void DisconnectToLocationStatusApi()
        {
            _googleApiClient?.Disconnect();
            _googleApiClient = null;
        }
    }
}
