/*
 * Signals that the user has not given operational consent for a feature, with a message built from
 * the feature key.
 */
namespace Component.Consent.Abstraction.Exceptions;

using System;
using System.Runtime.Serialization;

[Serializable]
public class OperationalConsentNotConsentedException : BaseConsentException
{
    public OperationalConsentNotConsentedException() { }

    /// <summary>
    /// The lone string is the feature key; it is kept in Featurekey and interpolated into the
    /// message.
    /// </summary>
    public OperationalConsentNotConsentedException(
        string featureKey) : base(featureKey, $"Operational consent not consented by user for the feature {featureKey}")
    {
    }

    public OperationalConsentNotConsentedException(
     string message, Exception innerException) : base(message, innerException)
    {
    }

    protected OperationalConsentNotConsentedException(
     SerializationInfo serializationInfo,
     StreamingContext streamingContext) : base(serializationInfo, streamingContext)
    {
    }
}
