/*
 * Sends consent and wearing-time data to a remote API over HTTP. Both paths pick a base URL from
 * the configured environment, build a Basic authorization header, create the "haDataProvider"
 * named client and POST a JSON body to a relative path. Consent sending first obtains validated
 * hearing aid serial numbers and reports failure by throwing ConsentNotSetException. Wearing-time
 * sending runs only when a stored consent flag is set and reports its outcome only through the
 * WearingTimePushResult event. RequestWearingTimePush raises WearingTimePushRequested and sends
 * nothing itself.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HaDataProvider.Utils;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Component.HaDataProvider.Models;

namespace Component.HaDataProvider.Services
{
    public class FenroRenDataExchangeService : IWearingTimeDataExchangeService, IConsentDataExchangeService
    {
        private readonly IConfigurationService _configurationService;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger<FenroRenDataExchangeService> _logger;
        private readonly IAuthenticationHelper _authenticationHelper;
        private readonly IDateTimeHelper _dateTimeHelper;
        private readonly IHearingAidsDetailsService _hearingAidsDetailsService;
        /// <summary>
        /// Relative paths, resolved against the client's BaseAddress.
        /// </summary>
        private const string FenroRenConsentPush = "api/data-provider/fenroren/consent";
        private const string FenroRenWearingTimePush = "api/data-provider/fenroren/wearing-time";

        public event EventHandler<bool> WearingTimePushResult;
        public event EventHandler WearingTimePushRequested;

        public FenroRenDataExchangeService(
            IConfigurationService configurationService,
            IHttpClientFactory httpClientFactory,
            ILogger<FenroRenDataExchangeService> logger,
            IAuthenticationHelper authenticationHelper,
            IDateTimeHelper dateTimeHelper,
            IHearingAidsDetailsService hearingAidsDetailsService)
        {
            _httpClientFactory = httpClientFactory;
            _configurationService = configurationService;
            _authenticationHelper = authenticationHelper;
            _dateTimeHelper = dateTimeHelper;
            _logger = logger;
            _hearingAidsDetailsService = hearingAidsDetailsService;
        }
        
        /// <inheritdoc/>
        public void RequestWearingTimePush()
        {
            // Only raises the event; no HTTP request is made here.
            WearingTimePushRequested?.Invoke(this, EventArgs.Empty);
        }

        public async Task ShareConsentDataAsync(bool isConsentGranted)
        {
            // May read serial numbers from the connected device and store them when the stored
            // ones are not yet valid.
            var hearingAidsDetails = await _hearingAidsDetailsService.GetHearingAidsSerialNumbersAsync();

            // Invalid serial numbers stop the operation before any HTTP call; the error is logged
            // and thrown.
            if (!hearingAidsDetails.AreSerialNumbersValid)
            {
                var message = $"Serial Number validation failed. Consent cannot be set to {isConsentGranted}";
                _logger.LogError(message);
                throw new ConsentNotSetException(isConsentGranted, message);
            }

            // The timestamp is taken in UTC.
            var fenroRenConsent = new FenroRenConsentDto
            {
                IsConsentGranted = isConsentGranted,
                LeftSerialNumber = hearingAidsDetails.LeftSerialNumber,
                RightSerialNumber = hearingAidsDetails.RightSerialNumber,
                CreateDateTime = _dateTimeHelper.UtcNow()
            };

            var consentDataPushed = await SendConsentDataAsync(fenroRenConsent);

            // A false result, whether from an error status or a caught exception, becomes
            // ConsentNotSetException carrying the requested consent value.
            if (!consentDataPushed)
            {
                throw new ConsentNotSetException(isConsentGranted, $"Consent cannot be set to {isConsentGranted}");
            }
        }
        
        /// <summary>
        /// Returns true on a success status code and false on an error status or any exception
        /// thrown while sending. The base URL lookup, token building and Uri construction run
        /// before the try, so their exceptions reach the caller.
        /// </summary>
        private async Task<bool> SendConsentDataAsync(FenroRenConsentDto fenroRenConsent)
        {
            var appBaseUrl = await GetRtAppApiBaseUrl();

            var basicAuthToken = await _authenticationHelper.GetBasicAuthToken();

            using (var client = _httpClientFactory.CreateClient("haDataProvider"))
            {
                client.BaseAddress = new Uri(appBaseUrl);

                try
                {
                    var httpRequest = new HttpRequestMessage(HttpMethod.Post, FenroRenConsentPush)
                    {
                        Headers = { Authorization = AuthenticationHeaderValue.Parse(basicAuthToken) },
                        Content = new StringContent(JsonConvert.SerializeObject(fenroRenConsent), Encoding.UTF8, "application/json")
                    };

                    var httpResponse = await client.SendAsync(httpRequest);

                    if (!httpResponse.IsSuccessStatusCode)
                    {
                        // The response body, when present, is appended to the logged message.
                        var exceptionMessage = string.Empty;
                        if (httpResponse.Content != null)
                        {
                            exceptionMessage = await httpResponse.Content.ReadAsStringAsync();
                        }

                        _logger.LogError($"Consent data push to hear.com has failed " + exceptionMessage);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError($"Push consent failed " + ex.Message);
                    return false;
                }
            }
            
            return true;
        }

        /// <inheritdoc/>
        public async Task ShareWearingTimeDataAsync(Dictionary<string, WearingTimeData> wearingTimeData)
        {           
            // Without stored consent the method returns at once and raises no result event.
            var isConsentGranted = await _configurationService.GetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen);

            if (!isConsentGranted)
            {
                return;
            }

            var appBaseUrl = await GetRtAppApiBaseUrl();

            var basicAuthToken = await _authenticationHelper.GetBasicAuthToken();

            using (var client = _httpClientFactory.CreateClient("haDataProvider"))
            {
                client.BaseAddress = new Uri(appBaseUrl);

                try
                {
                    var httpRequest = new HttpRequestMessage(HttpMethod.Post, FenroRenWearingTimePush)
                    {
                        Headers = { Authorization = AuthenticationHeaderValue.Parse(basicAuthToken) },
                        Content = new StringContent(JsonConvert.SerializeObject(wearingTimeData), Encoding.UTF8, "application/json")
                    };

                    // The send and a one-second delay run together, so the method takes at least
                    // about one second even when the response arrives sooner. If the send faults,
                    // WhenAll rethrows and the catch reports false.
                    var sendAsyncTask = client.SendAsync(httpRequest);

                    var delayTask = Task.Delay(1000);

                    await Task.WhenAll(sendAsyncTask, delayTask);

                    // The send task has completed by this point, so Result does not block.
                    var httpResponse = sendAsyncTask.Result;

                    if (!httpResponse.IsSuccessStatusCode)
                    {
                        var exceptionMessage = string.Empty;
                        if (httpResponse.Content != null)
                        {
                            exceptionMessage = await httpResponse.Content.ReadAsStringAsync();
                        }

                        _logger.LogError("Wearing time data push to hear.com has failed " + exceptionMessage);
                    }

                    // Raised with true for a success status and false otherwise, after any failure
                    // body has been logged.
                    WearingTimePushResult?.Invoke(this, httpResponse.IsSuccessStatusCode);

                }
                catch (Exception ex)
                {
                    _logger.LogError("Push wearing time data failed " + ex.Message);
                    WearingTimePushResult?.Invoke(this, false);
                }
            }
        }

        private async Task<string> GetRtAppApiBaseUrl()
        {
            var currentEnvironment = await _configurationService.GetConfiguration(GlobalConfigurationKeys.Environment);

            // Dev, Staging and Prod map to their base URLs; any other environment yields an empty
            // string.
            return currentEnvironment switch
            {
                Contracts.Models.Environment.Dev => ConfigurationConstant.RtAppApiBaseUrlDev,
                Contracts.Models.Environment.Staging => ConfigurationConstant.RtAppApiBaseUrlStaging,
                Contracts.Models.Environment.Prod => ConfigurationConstant.RtAppApiBaseUrlProd,
                _ => string.Empty
            };
        }
    }
}
