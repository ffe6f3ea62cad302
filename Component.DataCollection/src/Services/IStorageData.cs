using System;
using Component.DataCollection.Models;

namespace Component.DataCollection.Services;

/// <summary>
///     Represents the data structure for storing data.
/// </summary>
public interface IStorageData
{
    /// <summary>
    ///     Gets the address associated with the data.
    /// </summary>
    string Address { get; }

    /// <summary>
    ///     Gets the payload of the data.
    /// </summary>
    DataTrackingPayload Payload { get; }

    /// <summary>
    ///     Gets the creation time of the data.
    /// </summary>
    DateTimeOffset CreationTime { get; }
}
