/*
 * Read-only string properties describing HI telemetry data: document and payload type, versions,
 * product source, client, organization and API version.
 */
namespace Component.DataCollection.Services;

/// <summary>
/// Structure for HI Telemetry data.
/// </summary>
internal interface IHITelemetryData
{
    string TaltalinDocumentType { get; }

    string PayloadType { get; }

    string DocumentVersion { get; }

    string ProductSource { get; }

    string ClientID { get; }

    string ProductSourceVersion { get; }

    string OrganizationID { get; }

    string APIVersion { get; }
}
