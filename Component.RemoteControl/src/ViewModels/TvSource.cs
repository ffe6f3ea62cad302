/*
 * Tracks whether the master side of the hearing system is streaming from a TV source, and tells
 * subscribers through TvSourceButtonChanged whether a TV streaming button should be offered.
 * Connect, disconnect, device-availability and source-change events update the streaming flag and
 * the button state. Events from the non-master side are dropped, but Side.Unknown counts as
 * master. The TV command reads the current source and asks the stream service to enable or disable
 * a streaming device. It then keeps the button disabled until a matching source change completes a
 * pending TaskCompletionSource, or until a 3000 ms timeout completes it with false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AsyncAwaitBestPractices.MVVM;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers;
using Component.RemoteControl.Helpers.EventArgs;
using Component.RemoteControl.Models;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Platform = RENBEVIA.Foundation.Shared.Abstractions.Models.Platform;

namespace Component.RemoteControl.ViewModels
{
    internal class TvSource : BindableBase, ITvSource
    {
        private readonly IHearingSystemProvider _hearingSystemProvider;
        private readonly IStreamService _streamService;
        private readonly IFeatureTrackingService _featureTrackingService;
        private readonly ILogger<TvSource> _logger;
        /// <summary>
        /// The enable source is created when a click starts streaming, and the disable source when
        /// a click stops it. OnStreamingSourceChanged completes one with true, or the click's
        /// timeout completes it with false. Both stay null until the first click that reaches them,
        /// which is why the completion calls use ?. on them.
        /// </summary>
        private TaskCompletionSource<bool>? _tvSourceButtonEnableTaskCompletionSource;
        private TaskCompletionSource<bool>? _tvSourceButtonDisableTaskCompletionSource;

        /// <summary>
        /// Milliseconds a click waits for the matching source change before the button is enabled
        /// again.
        /// </summary>
        private const int TvSourceButtonDisableTimeout = 3000;

        private bool _isTvSourceStreamingActive;

        public bool IsTvSourceStreamingActive
        {
            get => _isTvSourceStreamingActive;
            set => Set(ref _isTvSourceStreamingActive, value);
        }

        private readonly IAudioStreamingSource _audioStreamingSource;
        private readonly IStreamingEventsHandler _streamingEventsHandler;
        private readonly IRemoteControlClientHelper _remoteControlClientHelper;
        private bool _isTvSourceButtonEnabled;
        private IAsyncCommand _tvSourceCommand;

        public bool IsTvSourceButtonEnabled
        {
            get => _isTvSourceButtonEnabled;
            set => Set(ref _isTvSourceButtonEnabled, value);
        }

        public IAsyncCommand TvSourceCommand
        {
            get => _tvSourceCommand;
            set => Set(ref _tvSourceCommand, value);
        }

        public event EventHandler<StateChangedEventArgs> TvSourceButtonChanged = (_, _) => { };

        public TvSource(IHearingSystemProvider hearingSystemProvider, IStreamService streamService, IFeatureTrackingService featureTrackingService, ILogger<TvSource> logger,
            IAudioStreamingSource audioStreamingSource, IRemoteControlClientHelper remoteControlClientHelper, IStreamingEventsHandler streamingEventsHandler)
        {
            _hearingSystemProvider = hearingSystemProvider;
            _streamService = streamService;
            _featureTrackingService = featureTrackingService;
            _logger = logger;
            // Starts enabled, because TvSourceButtonClicked returns at once while this is false.
            IsTvSourceButtonEnabled = true;
            TvSourceCommand = new AsyncCommand(TvSourceButtonClicked);
            _audioStreamingSource = audioStreamingSource;
            _remoteControlClientHelper = remoteControlClientHelper;
            _streamingEventsHandler = streamingEventsHandler;
            // Must run after _audioStreamingSource and _streamingEventsHandler are assigned, since
            // it subscribes to events on both.
            RegisterEvents();
        }

        public void EnableTvSource()
        {
            IsTvSourceButtonEnabled = true;
        }

        public void SetStreaming(StreamingSource source)
        {
            // Only TV and TvConversation set the flag; Inactive, Unknown and any other source
            // clear it.
            IsTvSourceStreamingActive = IsTvSource(source);
        }

        private void RegisterEvents()
        {
            _streamingEventsHandler.Connected += OnConnected;
            _streamingEventsHandler.Disconnected += OnDisconnected;
            _streamingEventsHandler.StreamingDeviceAvailabilityChanged += OnStreamingDeviceAvailabilityChanged;
            _audioStreamingSource.SourceChanged += OnStreamingSourceChanged;
        }

        public async Task UpdateStreamingDevicesAsync()
        {
            var result = await _streamService.GetAvailableDevicesAsync(_hearingSystemProvider.MasterSide);
            _logger.LogInformation($"{nameof(UpdateStreamingDevicesAsync)}, Streaming devices: {{StreamingDevices}}.", result);
            // A null device list makes the comparison null > 0, which is false, so the button is
            // hidden. The source is the last one held by _audioStreamingSource, not a fresh read.
            TvSourceButtonChanged.Invoke(this, new StateChangedEventArgs(result?.NumberOfTvBoxes > 0 && IsTvSourceButtonRequired(_audioStreamingSource.StreamingSource)));
        }

        private void OnStreamingDeviceAvailabilityChanged(object? sender, ValueChangedEventArgs<bool> e)
        {
            _logger.LogInformation($"{nameof(OnStreamingDeviceAvailabilityChanged)} Side: {{Side}} Available: {{Availability}}.", e.Side, e.Value);
            // Drops events from the other side; an event with Side.Unknown is treated like a
            // master-side event.
            if (e.Side != _hearingSystemProvider.MasterSide && e.Side != Side.Unknown)
            {
                return;
            }

            // Offers the button only when the device is available and the current source is TV,
            // TvConversation or Inactive.
            TvSourceButtonChanged.Invoke(this, new StateChangedEventArgs(e.Value && IsTvSourceButtonRequired(_audioStreamingSource.StreamingSource)));
        }

        /// <summary>
        /// async void because it is an event handler. Exceptions from the stream service are
        /// caught and logged here, and the button is then hidden.
        /// </summary>
        private async void OnConnected(object? sender, EventArgs e)
        {
            try
            {
                var streamingSource = await _streamService.GetSourceAsync(_hearingSystemProvider.BleHearingSystem.MasterSide);
                IsTvSourceStreamingActive = IsTvSource(streamingSource);
                // Stores the fresh source so later availability and device updates judge the
                // button against it.
                _audioStreamingSource.StreamingSource = streamingSource;
                var result = await _streamService.GetAvailableDevicesAsync(_hearingSystemProvider.BleHearingSystem.MasterSide);
                // Example: one TV box and an Inactive source gives true; zero TV boxes gives false
                // whatever the source is.
                TvSourceButtonChanged.Invoke(this, new StateChangedEventArgs(result?.NumberOfTvBoxes > 0 && IsTvSourceButtonRequired(streamingSource)));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"{nameof(OnConnected)} failed to read the streaming state.");
                TvSourceButtonChanged.Invoke(this, new StateChangedEventArgs(false));
            }
        }

        private void OnDisconnected(object? sender, EventArgs e)
        {
            IsTvSourceStreamingActive = false;
            // After a disconnect, streaming is cleared and the button is hidden until the next
            // connect.
            TvSourceButtonChanged.Invoke(this, new StateChangedEventArgs(false));
        }

        private void OnStreamingSourceChanged(object? sender, ValueChangedEventArgs<StreamingSource> e)
        {
            _logger.LogInformation($"{nameof(OnStreamingSourceChanged)} Side: {{Side}} Streaming devices: {{StreamingDevice}}.", e.Side, e.Value);
            if (e.Side != _hearingSystemProvider.MasterSide && e.Side != Side.Unknown)
            {
                return;
            }

            // Releases a click that is waiting on this change before the flag and the button state
            // are updated.
            SetTvSourceButtonTaskCompletionSource(e.Value);
            SetStreaming(e.Value);
            RaiseTvSourceButtonChanged(e.Value);
        }

        private void RaiseTvSourceButtonChanged(StreamingSource source)
        {
            // Inactive gives true, offering to start TV streaming; TV or TvConversation gives
            // true, offering to stop it; any other source gives false.
            var isAvailable = IsTvSourceButtonRequired(source);
            TvSourceButtonChanged.Invoke(this, new StateChangedEventArgs(isAvailable));
        }

        public bool IsTvSourceButtonRequired(StreamingSource streamingSource)
        {
            return IsTvSource(streamingSource) || streamingSource == StreamingSource.Inactive;
        }
        
        private async Task TvSourceButtonClicked()
        {
            // Ignores clicks while an earlier click is still waiting for its source change.
            if(!IsTvSourceButtonEnabled)
                return;

            var streamingSource = await _streamService.GetSourceAsync(_hearingSystemProvider.BleHearingSystem.MasterSide);
            // An Unknown source ends the click with no tracking and no device call, and the button
            // stays enabled.
            if (streamingSource == StreamingSource.Unknown)
            {
                return;
            }
            
            // Toggles: a TV or TvConversation source turns streaming off, and any other known
            // source turns it on.
            var streamingState = IsTvSource(streamingSource) ? State.Off : State.On;
            TrackingStreamingEventData(streamingState, streamingSource);
            if (streamingState == State.On)
            {
                // A new source replaces any earlier one, so only the latest click's wait can
                // complete.
                _tvSourceButtonEnableTaskCompletionSource = new TaskCompletionSource<bool>();
            }
            else
            {
                _tvSourceButtonDisableTaskCompletionSource = new TaskCompletionSource<bool>();
            }

            var cancellationToken = new CancellationTokenSource(TvSourceButtonDisableTimeout).Token;
            // After 3000 ms the callback completes the wait with false. If a source change has
            // already completed it, TrySetResult changes nothing.
            cancellationToken.Register(() =>
            {
                _logger.LogInformation("Did not receive the streaming source update.");
                GetTvSourceTaskCompletionSource(streamingState).TrySetResult(false);
            });
            
            // On iOS the Phone device is used; on every other platform the Tv device is used.
            var streamingDevice = GetStreamingDevice();
            if (streamingState == State.On)
            {
                await _streamService.EnableStreamingDeviceAsync(streamingDevice);
            }
            else
            {
                await _streamService.DisableStreamingDeviceAsync(streamingDevice);
            }

            // The button is disabled only after the enable or disable request returns. It is
            // enabled again whether the wait ends with true from a source change or false from the
            // timeout.
            IsTvSourceButtonEnabled = false;
            await GetTvSourceTaskCompletionSource(streamingState).Task;
            IsTvSourceButtonEnabled = true;
        }
        
        private StreamingDevice GetStreamingDevice()
        {
            return _remoteControlClientHelper.HaPlatform == Platform.iOS ? StreamingDevice.Phone : StreamingDevice.Tv;
        }

        public bool IsTvSource(StreamingSource source)
        {
            return source == StreamingSource.TV || source == StreamingSource.TvConversation;
        }

        private void SetTvSourceButtonTaskCompletionSource(StreamingSource source)
        {
            // A TV source satisfies a pending enable and Inactive satisfies a pending disable. Any
            // other source leaves both pending, so the click's timeout decides.
            if (IsTvSource(source))
            {
                _tvSourceButtonEnableTaskCompletionSource?.TrySetResult(true);
            }
            else if (source == StreamingSource.Inactive)
            {
                _tvSourceButtonDisableTaskCompletionSource?.TrySetResult(true);
            }
        }

        private TaskCompletionSource<bool> GetTvSourceTaskCompletionSource(State state)
        {
            // State.On selects the enable source and State.Off the disable source, matching the
            // choice made in TvSourceButtonClicked.
            return state == State.On ? _tvSourceButtonEnableTaskCompletionSource : _tvSourceButtonDisableTaskCompletionSource;
        }

        private void TrackingStreamingEventData(State streamingState, StreamingSource streamingSource)
        {
            // Records "start" or "stop" together with the source read before the change, for
            // example stop with TV.
            var streaming = streamingState == State.On ? "start" : "stop";
            var eventTracker = new DataTrackingEvent("RCChange");
            eventTracker.Add("TVStreaming", streaming);
            eventTracker.Add("StreamingDevice", streamingSource.ToString());
            _featureTrackingService.TrackEvent(DataTrackingContext.App, eventTracker);
        }
    }
}
