/*
 * Gives the directional hearing view model a single entry point for state images, display texts,
 * tone status errors and usage tracking. Image and text requests pass straight to the resources
 * mapper, and tone status errors go to the remote control client helper. Tracking wraps one
 * name/value pair in an event and records it under usage statistics.
 */
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts.Models;
using Component.RemoteControl.Contracts;
using Component.RemoteControl.Contracts.Internals;
using RENBEVIA.Foundation.Audio.Abstractions.Exception;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Helpers
{
    internal class DirectionalHearingViewModelHelper : IDirectionalHearingViewModelHelper
    {
        private readonly IDirectionalHearingResourcesMapper _directionalHearingResourcesMapper;
        private readonly IFeatureTrackingService _featureTrackingService;
        private readonly IRemoteControlClientHelper _remoteControlClientHelper;

        public DirectionalHearingViewModelHelper(IDirectionalHearingResourcesMapper directionalHearingResourcesMapper, IFeatureTrackingService featureTrackingService, IRemoteControlClientHelper remoteControlClientHelper)
        {
            _directionalHearingResourcesMapper = directionalHearingResourcesMapper;
            _featureTrackingService = featureTrackingService;
            _remoteControlClientHelper = remoteControlClientHelper;
        }
        /// <summary>
        /// Returns the mapper's task without awaiting it, so any exception surfaces only when the
        /// caller awaits the result.
        /// </summary>
        public Task<string?> GetImage(Slnf slnf)
        {
            return _directionalHearingResourcesMapper.GetImage(slnf);
        }

        public Task<string?> GetImage(IntelliZoom intellizoom)
        {
            return _directionalHearingResourcesMapper.GetImage(intellizoom);
        }

        public string GetDisplayText(Slnf slnf)
        {
            return _directionalHearingResourcesMapper.GetDisplayText(slnf);
        }

        public string GetDisplayText(IntelliZoom intellizoom)
        {
            return _directionalHearingResourcesMapper.GetDisplayText(intellizoom);
        }

        public Task DisplayToneStatusErrorAsync(ToneStatusException toneStatusException, string message)
        {
            return _remoteControlClientHelper.DisplayToneStatusErrorAsync(toneStatusException);
        }

        /// <summary>
        /// Each call sends a separate event holding exactly one entry. For example,
        /// ("DirectionalHearing", "State", "Auto") records an event of type DirectionalHearing with
        /// State=Auto under the UsageStatistics context.
        /// </summary>
        public void TrackEventData(string eventType, string eventName, string value)
        {
            var myModeDataTrackingEvent = new DataTrackingEvent(eventType);
            myModeDataTrackingEvent.Add(eventName, value);
            _featureTrackingService.TrackEvent(DataTrackingContext.UsageStatistics, myModeDataTrackingEvent);
        }
    }
}
