/*
 * Times a block of code from construction to Dispose and writes one Information log entry with the
 * elapsed time. Wrap the measured work in a using block: the constructor starts the stopwatch, and
 * Dispose stops it and logs the key together with any extra dimensions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Extensions.Logging;

namespace Component.Core.Logging
{
    public class PerformanceLogger : IDisposable
    {
        private readonly ILogger _logAdapter;
        private readonly string _key;
        private readonly Dictionary<string, string> _additionalDimensions;
        private readonly Stopwatch _stopwatch;

        public PerformanceLogger(ILogger logAdapter, string key, Dictionary<string, string> additionalDimensions = null)
        {
            _logAdapter = logAdapter;
            _key = key;
            _additionalDimensions = additionalDimensions;
            _stopwatch = Stopwatch.StartNew();
        }
        
        private void StopAndLog(string key, Dictionary<string, string> additionalDimensions = null)
        {
            this._stopwatch.Stop();
            // Duration is in whole milliseconds, truncated, so a block that runs 250.7 ms logs
            // "250".
            var customDimensions = new Dictionary<string, string>()
            {
                { "Duration", this._stopwatch.ElapsedMilliseconds.ToString()},
                { "MeasurementKey", key },
            };

            if (additionalDimensions != null)
            {
                foreach (var item in additionalDimensions)
                {
                    // Dictionary.Add throws on a duplicate key, so the additional dimensions must
                    // not reuse the Duration or MeasurementKey keys.
                    customDimensions.Add(item.Key, item.Value);
                }
            }
            _logAdapter.LogWithCustomDimensions(LogLevel.Information, $"[PERFORMANCE] {key}", customDimensions);
        }

        public void Dispose()
        {
            this.StopAndLog(_key, _additionalDimensions);
        }
    }
}
