/*
 * Writes downloaded fitting data to the connected hearing aids and reports the outcome through a
 * callback instead of a return value. For each connected side it starts a write of the matching
 * left or right request, then awaits all the writes together. It passes true only when every write
 * succeeded. Any exception yields false through the same callback, and the elapsed time is logged
 * whether or not the writes succeed.
 */
using System.Diagnostics;
using Component.HearingAidConnection.Abstractions;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;
using Microsoft.Extensions.Logging;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Telecare.AsyncRemoteFitting.Services
{
    public class FittingSettingsApplier : IFittingSettingsApplier
    {
        private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
        private readonly ILogger<FittingSettingsApplier> _logger;

        public FittingSettingsApplier(IBleHearingSystemProvider bleHearingSystemProvider, ILogger<FittingSettingsApplier> logger)
        {
            _bleHearingSystemProvider = bleHearingSystemProvider;
            _logger = logger;
        }

        public async Task ApplyFittingSettings(FittingSettingsDto settings, Action<bool> onFittingSettingsApplied)
        {
            // Checked outside the try because the catch block itself calls this callback. A null
            // callback throws ArgumentNullException to the caller instead.
            ArgumentNullException.ThrowIfNull(onFittingSettingsApplied);

            long startTime = Stopwatch.GetTimestamp();

            try
            {
                List<Task<bool>> tasksToExecute = new List<Task<bool>>();

                // One write is started per side without awaiting it, so both sides are written
                // concurrently. A side other than Left or Right throws and ends up in the catch.
                _bleHearingSystemProvider.BleHearingSystem.Sides.ToList().ForEach(side =>
                {
                    if (side == Side.Left)
                    {
                        RegularRequest leftRequest = new RegularRequest(settings.LeftFapiRequest.Data);

                        tasksToExecute.Add(
                            _bleHearingSystemProvider.BleHearingSystem.Fapi().WriteDataAsync(side, leftRequest)
                        );
                    }
                    else if (side == Side.Right)
                    {
                        RegularRequest rightRequest = new RegularRequest(settings.RightFapiRequest.Data);

                        tasksToExecute.Add(
                            _bleHearingSystemProvider.BleHearingSystem.Fapi().WriteDataAsync(side, rightRequest)
                        );
                    }
                    else
                    {
                        throw new InvalidOperationException($"Unexpected value of side");
                    }
                });

                // Write data to both sides of hearing aid
                var result = await Task.WhenAll(tasksToExecute);

                // Combines the per-side results: for example, true and false gives false. With no
                // connected sides the result array is empty and All returns true.
                onFittingSettingsApplied(result.All(success => success));
            }
            catch (Exception exception)
            {
                _logger.LogError(
                    exception,
                    "Telecare async remote fitting - Error while applying settings. Exception: {Exception}",
                    exception.Message
                );
                onFittingSettingsApplied(false);
            }
            finally
            {
                // Runs on both success and failure, so the logged duration covers every attempt,
                // failed ones included.
                TimeSpan endTimeSpan = Stopwatch.GetElapsedTime(startTime, Stopwatch.GetTimestamp());

                _logger.LogInformation(
                    "Telecare async remote fitting - Took {Milliseconds} milliseconds to apply fitting settings.",
                    endTimeSpan.TotalMilliseconds
                );
            }
        }
    }
}
