namespace Component.Consent.Abstraction.Enum
{
    /// <summary>
    /// NotRequested is 0, the default for any unset ConsentStatus field or property.
    /// </summary>
    public enum ConsentStatus
    {
        NotRequested = 0,   // Consent has not yet been requested from the user
        Consented = 1,      // User has provided consent (consent is active)
        Declined = 2,       // User has declined the consent
        Revoked = 3,        // User has previously consented but later revoked consent
        Skipped = 4,        // Consent has been skipped
        Forbidden = 5,      // Data collection is forbidden
        Blacklisted = 6,    // Data collection is blacklisted
        Granted = Consented,
        Denied = Declined,
        NotSet = NotRequested
    }
}
