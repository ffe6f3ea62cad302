namespace Component.DataCollection.Services;

using Component.DataCollection.Models;
using System;

/// <summary>
/// Implementation of the <see cref="IStorageData"/> interface.
/// </summary>
internal class StorageData : IStorageData
{
    /// <summary>
    /// Initializes a new instance of the <see cref="StorageData"/> class.
    /// </summary>
    /// <param name="address">The contract.</param>
    /// <param name="payload">The data.</param>
    public StorageData(string address, DataTrackingPayload payload)
    {
        if (string.IsNullOrWhiteSpace(address))
        {
            throw new ArgumentException(nameof(address));
        }

        Address = address;
        Payload = payload ?? throw new ArgumentNullException(nameof(payload));

        // The creation time starts as the payload timestamp and can be changed later through the
        // setter.
        CreationTime = Payload.TimeStamp;
    }

    /// <summary>
    /// Gets the address.
    /// </summary>
    /// <value>The address.</value>
    public string Address { get; }

    /// <summary>
    /// Gets the payload.
    /// </summary>
    /// <value>The payload.</value>
    public DataTrackingPayload Payload { get; }

    /// <summary>
    /// Gets or sets the creation time.
    /// </summary>
    /// <value>The creation time.</value>
    public DateTimeOffset CreationTime { get; set; }
}
