/*
 * Root exception type for consent errors; derived types pass a feature key through the protected
 * two-string constructor.
 */
namespace Component.Consent.Abstraction.Exceptions;

using System;
using System.Runtime.Serialization;

[Serializable]
public class BaseConsentException : Exception
{
    public BaseConsentException() { }

    public BaseConsentException(string message) : base(message)
    {
    }

    protected BaseConsentException(
     string featureKey, string message) : base(message)
    {
        this.Featurekey = featureKey;
    }

    public BaseConsentException(
     string message, Exception innerException) : base(message, innerException)
    {
    }

    protected BaseConsentException(
     SerializationInfo serializationInfo,
     StreamingContext streamingContext) : base(serializationInfo, streamingContext)
    {
    }

    /// <summary>
    /// Stays null for every other constructor, and the serialization constructor does not restore
    /// it.
    /// </summary>
    protected string Featurekey { get; }
}
