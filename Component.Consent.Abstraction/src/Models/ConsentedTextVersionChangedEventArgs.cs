/*
 * Immutable event data naming a feature and the old and new System.Version of its consented text.
 */
namespace Component.Consent.Abstraction.Models;

using System;

public class ConsentedTextVersionChangedEventArgs : EventArgs
{
    public ConsentedTextVersionChangedEventArgs(string featureKey, Version oldVersion, Version newVersion)
    {
        FeatureKey = featureKey;
        OldVersion = oldVersion;
        NewVersion = newVersion;
    }

    public string FeatureKey { get; }

    public Version OldVersion { get; }
    
    public Version NewVersion { get; }
}
