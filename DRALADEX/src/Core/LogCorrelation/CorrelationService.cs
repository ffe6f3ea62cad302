using System.Diagnostics;
using Microsoft.Extensions.Logging;

namespace DRALADEX.Core.LogCorrelation;

/// <summary>
/// Ties the app's backend calls to its logs with W3C trace context headers: one trace id for the
/// app run, a new span id per call, and the operation name in the correlation context; each
/// header set is logged so a call can be found in the log.
/// </summary>
public class CorrelationService : ICorrelationService, Component.Http.Abstractions.ICorrelationService
{
    private const string TraceParentHeader = "traceparent";
    private const string CorrelationContextHeader = "Correlation-Context";
    private const string DefaultOperationName = "App.Request";

    private readonly ILogger<CorrelationService> _logger;
    private readonly ActivityTraceId _traceId = ActivityTraceId.CreateRandom();

    /// <summary>
    /// Starts the trace of this app run.
    /// </summary>
    public CorrelationService(ILogger<CorrelationService> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// The correlation headers for a call of no named operation.
    /// </summary>
    public IDictionary<string, string> GetCorrelationHeader() => GetCorrelationHeader(DefaultOperationName);

    /// <summary>
    /// The correlation headers for a call of the named operation.
    /// </summary>
    public IDictionary<string, string> GetCorrelationHeader(string operationName)
    {
        var spanId = ActivitySpanId.CreateRandom();
        var traceParent = $"00-{_traceId.ToHexString()}-{spanId.ToHexString()}-01";
        _logger.LogInformation("Backend call {OperationName} with traceparent {TraceParent}", operationName, traceParent);
        return new Dictionary<string, string>
        {
            { TraceParentHeader, traceParent },
            { CorrelationContextHeader, $"operation={Uri.EscapeDataString(operationName)}" }
        };
    }
}
