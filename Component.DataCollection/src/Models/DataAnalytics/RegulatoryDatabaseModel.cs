/*
 * SQLite row for one stored regulatory event, holding its API path and serialized event JSON.
 */
using SQLite;

namespace Component.DataCollection.Models.DataAnalytics;

internal class RegulatoryDatabaseModel
{
    [AutoIncrement]
    [PrimaryKey]
    public int? Id { get; set; }

    public string ApiPath { get; set; } = string.Empty;

    public string EventDataJson { get; set; } = string.Empty;
}
