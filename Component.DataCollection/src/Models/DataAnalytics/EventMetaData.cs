/*
 * Holds the metadata that describes a regulatory event and turns it into JSON with
 * System.Text.Json. Serialize writes the object directly, using the JsonPropertyName names.
 * Derived classes can instead build their output from GetMetaDataDictionary, which maps the same
 * names to the current values, and merge in GetHearingAidMetaDataDictionary entries. Because both
 * paths use the same name constants, they emit identical keys for common fields. Most strings
 * default to fixed values or empty strings, while ConsenteeId, InstallationId and OsVersion start
 * as null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Component.DataCollection.Models.DataAnalytics;

internal class EventMetaData
{
    /// <summary>
    /// Protected side suffixes for derived classes. They fit the keyDelimiter form, so "ha_side"
    /// plus "_l" gives "ha_side_l".
    /// </summary>
    protected const string LeftSideSuffix = "_l";
    protected const string RightSideSuffix = "_r";

    /// <summary>
    /// Each name serves both as a JsonPropertyName attribute and as a dictionary key in
    /// GetMetaDataDictionary, so renaming a constant changes both output paths together.
    /// </summary>
    private const string SrsVersionNoJsonName = "srs_version_no";
    private const string TimestampDeliveryJsonName = "timestamp_delivery";
    private const string DataCollectionTypeJsonName = "data_collection_type";
    private const string RegulatoryDataCategoryJsonName = "regulatory_data_category";
    private const string PrivacyConfigurationIdentifierJsonName = "privacy_configuration_identifier";
    private const string DeliverySubsystemTypeJsonName = "delivery_subsystem_type";
    private const string AboutSubsystemTypeJsonName = "about_subsystem_type";
    private const string SoftwareIdentificationJsonName = "software_identification";
    private const string SoftwareVersionJsonName = "software_version";
    private const string SourceSubsystemTypeJsonName = "source_subsystem_type";
    private const string SourceSubsystemIdentifierJsonName = "source_subsystem_identifier";
    private const string ConsenteeIdJsonName = "consentee_id";
    private const string InstallationIdJsonName = "installation_id";
    private const string CountryFittingJsonName = "country_fitting";
    private const string OsTypeJsonName = "os_type";
    private const string OsVersionJsonName = "os_version";
    private const string TimestampJsonName = "timestamp";
    private const string IsTestDataJsonName = "is_test_data";

    [JsonInclude]
    [JsonPropertyName(SrsVersionNoJsonName)]
    public string SrsVersion { get; set; } = "2.0";
    /// <summary>
    /// Has no default, so it is written as DateTime.MinValue unless a caller sets it.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName(TimestampDeliveryJsonName)]
    public DateTime DeliveryTimestamp { get; set; }
    [JsonInclude]
    [JsonPropertyName(DataCollectionTypeJsonName)]
    public string DataCollectionType { get; set; } = "Regulatory";
    [JsonInclude]
    [JsonPropertyName(RegulatoryDataCategoryJsonName)]
    public string DataCollectionCategory { get; set; } = "complainthandling";
    [JsonInclude]
    [JsonPropertyName(PrivacyConfigurationIdentifierJsonName)]
    public string PrivacyConfigurationId { get; set; } = "RTApp";
    [JsonInclude]
    [JsonPropertyName(DeliverySubsystemTypeJsonName)]
    public string DeliverySubSystemType { get; set; } = "dua";
    /// <summary>
    /// The collection expression creates a new list for each instance, starting with one entry,
    /// "dua".
    /// </summary>
    [JsonInclude]
    [JsonPropertyName(AboutSubsystemTypeJsonName)]
    public List<string> AboutSubsystemType { get; set; } = ["dua"];
    [JsonInclude]
    [JsonPropertyName(SoftwareIdentificationJsonName)]
    public string SoftwareIdentification { get; set; } = string.Empty;
    [JsonInclude]
    [JsonPropertyName(SoftwareVersionJsonName)]
    public string SoftwareVersion { get; set; } = string.Empty;
    [JsonInclude]
    [JsonPropertyName(SourceSubsystemTypeJsonName)]
    public string SourceSubSystemType { get; set; } = "dua";
    [JsonInclude]
    [JsonPropertyName(SourceSubsystemIdentifierJsonName)]
    public string SourceSubSystemId { get; set; } = "dua";
    /// <summary>
    /// Starts as null, and the base Serialize writes it as a JSON null.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName(ConsenteeIdJsonName)]
    public string ConsenteeId { get; set; }
    [JsonInclude]
    [JsonPropertyName(InstallationIdJsonName)]
    public string InstallationId { get; set; }
    [JsonInclude]
    [JsonPropertyName(CountryFittingJsonName)]
    public string FittingCountry { get; set; } = string.Empty;
    [JsonInclude]
    [JsonPropertyName(OsTypeJsonName)]
    public string OsType { get; set; } = string.Empty;
    [JsonInclude]
    [JsonPropertyName(OsVersionJsonName)]
    public string OsVersion { get; set; }
    /// <summary>
    /// Like DeliveryTimestamp, this is DateTime.MinValue until it is set.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName(TimestampJsonName)]
    public DateTime Timestamp { get; set; }
    /// <summary>
    /// This is a public field rather than a property, so JsonInclude is what makes System.Text.Json
    /// serialize it.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName(IsTestDataJsonName)]
    public bool IsTestData = false;

    /// <summary>
    /// The generic JsonSerializer.Serialize uses the static type EventMetaData, so members added in
    /// derived classes are left out unless they override this. Default options are used, so nulls
    /// are written and the output is not indented.
    /// </summary>
    public virtual string Serialize()
    {
        return JsonSerializer.Serialize(this);
    }

    /// <summary>
    /// Builds a new dictionary on each call, so callers can add or overwrite entries without
    /// affecting the object.
    /// </summary>
    protected Dictionary<string, object> GetMetaDataDictionary()
    {
        return new Dictionary<string, object>
        {
            { SrsVersionNoJsonName, SrsVersion },
            { TimestampDeliveryJsonName, DeliveryTimestamp },
            { DataCollectionTypeJsonName, DataCollectionType },
            { RegulatoryDataCategoryJsonName, DataCollectionCategory },
            { PrivacyConfigurationIdentifierJsonName, PrivacyConfigurationId },
            { DeliverySubsystemTypeJsonName, DeliverySubSystemType },
            { AboutSubsystemTypeJsonName, AboutSubsystemType },
            { SoftwareIdentificationJsonName, SoftwareIdentification },
            { SoftwareVersionJsonName, SoftwareVersion },
            { SourceSubsystemTypeJsonName, SourceSubSystemType },
            { SourceSubsystemIdentifierJsonName, SourceSubSystemId },
            { ConsenteeIdJsonName, ConsenteeId },
            { InstallationIdJsonName, InstallationId },
            { CountryFittingJsonName, FittingCountry },
            { OsTypeJsonName, OsType },
            { OsVersionJsonName, OsVersion },
            { TimestampJsonName, Timestamp },
            { IsTestDataJsonName, IsTestData }
        };
    }

    /// <summary>
    /// The delimiter is appended to each base key: with string.Empty the keys match
    /// HearingAidMetaData's JSON names, and with "_r" they become names such as "ha_model_r".
    /// HaFwVersion is included even when it is null. A null hearingAidMetaData throws when its
    /// properties are read, so callers check it first.
    /// </summary>
    protected static Dictionary<string, object> GetHearingAidMetaDataDictionary(HearingAidMetaData hearingAidMetaData,
        string keyDelimiter)
    {
        return new Dictionary<string, object>
        {
            { "ha_unique_id" + keyDelimiter, hearingAidMetaData.HaUniqueId },
            { "ha_serial_no" + keyDelimiter, hearingAidMetaData.HaSerialNumber },
            { "ha_model" + keyDelimiter, hearingAidMetaData.HaModel },
            { "ha_shell_no" + keyDelimiter, hearingAidMetaData.HaShellNo },
            { "ha_brand" + keyDelimiter, hearingAidMetaData.HaBrand },
            { "ha_platform" + keyDelimiter, hearingAidMetaData.HaPlatform },
            { "ha_family" + keyDelimiter, hearingAidMetaData.HaFamily },
            { "ha_side" + keyDelimiter, hearingAidMetaData.HaSide },
            { "ha_performance" + keyDelimiter, hearingAidMetaData.HaPerformance },
            { "ha_fw_version" + keyDelimiter, hearingAidMetaData.HaFwVersion }
        };
    }
}
