/*
 * Signals a missing connection during a data collection request, carrying the feature key with a
 * generated or a caller-given message.
 */
namespace Component.Consent.Abstraction.Exceptions;

using System;
using System.Runtime.Serialization;

[Serializable]
public class InternetNotConnectedException : BaseConsentException
{
    public InternetNotConnectedException() { }

    /// <summary>
    /// A lone string is the feature key, which is both stored and placed in the generated message.
    /// </summary>
    public InternetNotConnectedException(
        string featureKey) : base (featureKey, $"Internet seems not to be connected while requesting data collection request for the featurekey : { featureKey }")
    {
    }

    /// <summary>
    /// The key is stored here, but the message is used as given.
    /// </summary>
    public InternetNotConnectedException(
     string featureKey, string message) : base(featureKey, message)
    {
    }

    public InternetNotConnectedException(
     string message, Exception innerException) : base(message, innerException)
    {
    }

    protected InternetNotConnectedException(
     SerializationInfo serializationInfo,
     StreamingContext streamingContext) : base(serializationInfo, streamingContext)
    {
    }
}
