/*
 * Key names for tracked fitting data dictionaries, each equal to its member name. For example, the
 * serialization handler keys its success flag with IsFileSerializationSuccessful.
 */
namespace Component.Telecare.AsyncRemoteFitting.Models;

public static class DataTrackingFieldNames
{
    public static readonly string IsFileDownloadSuccessful = "IsFileDownloadSuccessful";
    public static readonly string IsFileSerializationSuccessful = "IsFileSerializationSuccessful";
    public static readonly string IsFileDeleted = "IsFileDeleted";
    public static readonly string IsFittingSuccessful = "IsFittingSuccessful";
    public static readonly string IsFileAlreadyApplied = "IsFileAlreadyApplied";
    public static readonly string NavigationSource = "NavigationSource";
    public static readonly string IsFittingUpdatedLater = "IsFittingUpdatedLater";
}
