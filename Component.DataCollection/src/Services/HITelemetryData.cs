namespace Component.DataCollection.Services;

using Component.DataCollection.Models;
using System;
using System.Collections.Generic;

/// <summary>
///     Class HITelemetryData.
///     Implements the <see cref="IHITelemetryData" />.
/// </summary>
/// <seealso cref="IHITelemetryData" />
public class HITelemetryData : IHITelemetryData
{
    /// <summary>
    /// Initializes a new instance of the <see cref="HITelemetryData"/> class.
    /// </summary>
    /// <param name="taltalinDocumentType">Type of the dataset.</param>
    /// <param name="productSource">The source product.</param>
    /// <param name="clientId">The client identifier.</param>
    /// <param name="productSourceVersion">The source product version.</param>
    /// <param name="organizationId">The organization unique identifier.</param>
    /// <exception cref="ArgumentException">
    /// taltalinDocumentType
    /// or
    /// productSource
    /// or
    /// clientId
    /// or
    /// productSourceVersion
    /// or
    /// organizationId
    /// </exception>
    public HITelemetryData(string taltalinDocumentType, string productSource, string clientId, string productSourceVersion, string organizationId)
    {
        // Each argument is checked before it is assigned, so the first blank value found is the
        // one reported in the exception.
        if (string.IsNullOrWhiteSpace(taltalinDocumentType))
        {
            // The parameter name is passed as the exception message, not as ParamName.
            throw new ArgumentException(nameof(taltalinDocumentType));
        }

        TaltalinDocumentType = taltalinDocumentType;

        if (string.IsNullOrWhiteSpace(productSource))
        {
            throw new ArgumentException(nameof(productSource));
        }

        ProductSource = productSource;

        if (string.IsNullOrWhiteSpace(clientId))
        {
            throw new ArgumentException(nameof(clientId));
        }

        ClientID = clientId;

        if (string.IsNullOrWhiteSpace(productSourceVersion))
        {
            throw new ArgumentException(nameof(productSourceVersion));
        }

        ProductSourceVersion = productSourceVersion;

        if (string.IsNullOrWhiteSpace(organizationId))
        {
            throw new ArgumentException(nameof(organizationId));
        }

        OrganizationID = organizationId;
    }

    /// <summary>
    ///     Gets the document type.
    /// </summary>
    /// <value>The document type.</value>
    public string TaltalinDocumentType { get; }

    /// <summary>
    /// Gets or sets the timestamp.
    /// </summary>
    /// <value>The timestamp.</value>
    public DateTime TimeStamp { get; set; }

    /// <summary>
    /// Gets the product source.
    /// </summary>
    /// <value>The product source.</value>
    public string ProductSource { get; }

    /// <summary>
    /// Gets the client ID.
    /// </summary>
    /// <value>The client ID.</value>
    public string ClientID { get; }

    /// <summary>
    /// Gets the product source version.
    /// </summary>
    /// <value>The product source version.</value>
    public string ProductSourceVersion { get; }

    /// <summary>
    /// Gets the organization ID.
    /// </summary>
    /// <value>The organization ID.</value>
    public string OrganizationID { get; }

    /// <summary>
    /// Gets the payload type.
    /// </summary>
    /// <value>The payload type.</value>
    public string PayloadType { get; } = "JSON";

    /// <summary>
    /// Gets the document version.
    /// </summary>
    /// <value>The document version.</value>
    public string DocumentVersion { get; } = "1.0";

    /// <summary>
    /// Gets the API version.
    /// </summary>
    /// <value>The API version.</value>
    public string APIVersion { get; } = "1.0.0";

    /// <summary>
    /// Gets or sets the payload.
    /// </summary>
    /// <value>The payload.</value>
    public IList<DataTrackingPayload> Payload { get; set; }
}
