/*
 * Holds tracking field names. The two fetch-time keys use Readout wording rather than their field
 * names, so renaming those fields leaves their key strings unchanged.
 */
namespace Component.Wellbeing.Data.DeviceReadout.Utils;

internal static class DataTrackingFields
{
    internal const string PreviousOperationTime = nameof(PreviousOperationTime);
    internal const string CurrentOperationTime = nameof(CurrentOperationTime);
    internal const string CurrentFetchTime = "CurrentReadoutTime";
    internal const string PreviousFetchTime = "PreviousReadoutTime";
    internal const string ReadoutReason = nameof(ReadoutReason);
}
