/*
 * Decides when to raise PollFitPackets: on a repeating one-minute timer, when the connection state
 * becomes Connected, and when a configuration change sets the wellbeing-active flag to true. Every
 * trigger goes through RaiseFitPacketReadoutEvent, which tags the event with its reason and raises
 * it only if the hearing aids are connected and the wellbeing flag read from configuration is
 * true. The constructor starts the timer and attaches both change handlers, so a readout can fire
 * as soon as construction finishes.
 */
using System;
using System.Threading.Tasks;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Data.DeviceReadout.Models;
using Microsoft.Extensions.Logging;

namespace Component.Wellbeing.Data.DeviceReadout.Services
{
    using ConfigurationKeys = Component.Wellbeing.Contracts.ConfigurationKeys;

    public class FitPacketReadoutTrigger : IFitPacketReadoutTrigger
    {
        private readonly IConnectionStateProvider _connectionStateProvider;
        private readonly ILogger<FitPacketReadoutTrigger> _logger;
        private readonly IConfigurationService _configurationService;
        private const int PollingIntervalInMilliseconds = 60_000;
        public event EventHandler<FitPacketReadoutTriggerEventArgs>? PollFitPackets;

        public FitPacketReadoutTrigger(ITimerFactory timerFactory, IConfigurationService configurationService, IConnectionStateProvider connectionStateProvider, ILogger<FitPacketReadoutTrigger> logger)
        {
            _logger = logger;
            _configurationService = configurationService;

            _connectionStateProvider = connectionStateProvider;

            // The timer repeats every 60 000 ms (AutoReset true) and starts before the
            // configuration and connection handlers below are attached.
            var pollingTimer = timerFactory.GetTimer(null);
            pollingTimer.Interval = PollingIntervalInMilliseconds;
            pollingTimer.AutoReset = true;
            pollingTimer.Elapsed += OnTimerElapsed;
            pollingTimer.Start();
            _logger.LogDebug("Start PollingTimer");
            _configurationService.ConfigurationChanged += OnConfigurationChanged;
            _connectionStateProvider.ConnectionStateChanged += OnConnectionStateChanged;
        }

        private async void OnConnectionStateChanged(object? sender, ConnectionStateEventArgs e)
        {
            // Only a change to Connected triggers a readout; other states are ignored here, and
            // ShouldPollFitPackets would reject them anyway.
            if (e.ConnectionState == ConnectionState.Connected)
            {
                await RaiseFitPacketReadoutEvent(FitPacketReadoutTriggerReason.HearingAidConnected);
            }
        }

        private async void OnConfigurationChanged(object? sender, Component.Contracts.Models.ConfigurationChangedEventArgs e)
        {
            // Fires only when the change set contains the wellbeing-active key with a true value;
            // turning the flag off or changing other keys raises nothing.
            if (e.TryGetValue(ConfigurationKeys.IsWellbeingActive, out bool value) &&
                value)
            {
                await RaiseFitPacketReadoutEvent(FitPacketReadoutTriggerReason.ConfigurationChanged);
            }
        }

        private async void OnTimerElapsed(object? sender, System.Timers.ElapsedEventArgs e)
        {
            await RaiseFitPacketReadoutEvent(FitPacketReadoutTriggerReason.Timer);
        }

        /// <summary>
        /// The reason string is passed into the event args unchanged; subscribers run synchronously
        /// after the async check, and nothing happens if there are none.
        /// </summary>
        internal async Task RaiseFitPacketReadoutEvent(string readoutReason)
        {
            if (await ShouldPollFitPackets())
            {
                PollFitPackets?.Invoke(this, new FitPacketReadoutTriggerEventArgs(readoutReason));
            }
        }

        private async Task<bool> ShouldPollFitPackets()
        {
            // Both conditions are re-read at raise time, whatever the trigger. For example, a
            // timer tick while disconnected gives false && anything, so no event, and a connection
            // event still rechecks the configuration flag.
            bool hearingAidsConnected = _connectionStateProvider.ConnectionState == ConnectionState.Connected;
            bool wellbeingActivated = await _configurationService.GetConfiguration<bool>((ConfigurationKeys.IsWellbeingActive));
            bool shouldPollFitPackets = hearingAidsConnected && wellbeingActivated;
            _logger.LogDebug($"ShouldPollFitPackets is {shouldPollFitPackets} because " +
                         $"HearingAidsConnected is {hearingAidsConnected} and " +
                         $"WellbeingActive: {wellbeingActivated}");
            return shouldPollFitPackets;
        }
    }
}
