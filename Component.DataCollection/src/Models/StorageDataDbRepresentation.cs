namespace Component.DataCollection.Models
{
    using Component.Contracts.Models;
    using SQLite;
    using System;

    /// <summary>
    /// Database representation of storage data - represents request that need to be retried
    /// </summary>
    public class StorageDataDbRepresentation : IEntity<int?>
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The identifier.</value>
        [PrimaryKey]
        [AutoIncrement]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        public string? Address { get; set; }

        /// <summary>
        /// Gets or sets the creation time - time stamp of request
        /// </summary>
        /// <value>The creation time.</value>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the payload.
        /// </summary>
        /// <value>The payload.</value>
        public byte[]? Payload { get; set; }
    }
}
