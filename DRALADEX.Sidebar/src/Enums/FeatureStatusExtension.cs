/*
 * Adds extension checks, each testing a FeatureStatus for equality with one member; a value
 * outside Enabled, Disabled and Unknown makes all three return false.
 */
using Component.Branding.Abstractions.Enums;
using Component.Contracts.Models;

namespace DRALADEX.Sidebar.Enums;

public static class FeatureStatusExtension
{
    public static bool IsEnabled(this FeatureStatus featureStatus)
    {
        return featureStatus == FeatureStatus.Enabled;
    }
    
    public static bool IsDisabled(this FeatureStatus featureStatus)
    {
        return featureStatus == FeatureStatus.Disabled;
    }
    
    public static bool IsUnknown(this FeatureStatus featureStatus)
    {
        return featureStatus == FeatureStatus.Unknown;
    }
}
