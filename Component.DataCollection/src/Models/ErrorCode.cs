namespace Component.DataCollection.Models;

/// <summary>
/// Values are shown as three-digit codes by AsError, so 9 is written "E009"; existing numbers must
/// not change.
/// </summary>
public enum ErrorCode
{
    /// <summary>
    ///     0: Unknown error.
    /// </summary>
    Unknown = 0,

    /// <summary>
    ///     1: Internal error.
    /// </summary>
    InternalError = 1,

    /// <summary>
    ///     2: No endpoint configuration.
    /// </summary>
    NoEndpoint = 2,

    /// <summary>
    ///     3: No payload to send.
    /// </summary>
    NoPayload = 3,

    /// <summary>
    ///     4: Metadata validation failed.
    /// </summary>
    TelemetryMetadataInvalid = 4,

    /// <summary>
    ///     5: Server error.
    /// </summary>
    ServerError = 5,

    /// <summary>
    ///     6: Client error.
    /// </summary>
    ClientError = 6,

    /// <summary>
    ///     7: Reading payload from data storage failed.
    /// </summary>
    StorageReadError = 7,

    /// <summary>
    ///     8: Writing payload to data storage failed.
    /// </summary>
    StorageWriteError = 8,

    /// <summary>
    ///     9: Sending deferred payloads failed.
    /// </summary>
    DeferredSendFailed = 9
}
