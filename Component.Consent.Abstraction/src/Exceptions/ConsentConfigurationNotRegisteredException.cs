/*
 * Signals that no consent configuration is registered for a feature key; the single-string
 * constructor builds the message from that key.
 */
namespace Component.Consent.Abstraction.Exceptions;

using System;
using System.Runtime.Serialization;

[Serializable]
public class ConsentConfigurationNotRegisteredException : BaseConsentException
{
    public ConsentConfigurationNotRegisteredException() { }

    /// <summary>
    /// The string is the feature key, not a message: it is stored in Featurekey and embedded in the
    /// text.
    /// </summary>
    public ConsentConfigurationNotRegisteredException(
     string featureKey) : base(featureKey, $"Consent configuration is not registered for the feature key : { featureKey }")
    {
    }

    public ConsentConfigurationNotRegisteredException(
     string message, Exception innerException) : base(message, innerException)
    {
    }

    protected ConsentConfigurationNotRegisteredException(
     SerializationInfo serializationInfo,
     StreamingContext streamingContext) : base(serializationInfo, streamingContext)
    {
    }
}
