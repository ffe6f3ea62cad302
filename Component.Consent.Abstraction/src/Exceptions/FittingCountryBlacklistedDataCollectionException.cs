/*
 * Signals that the fitting country disallows data collection, using either a caller's message or
 * one built from a country name.
 */
namespace Component.Consent.Abstraction.Exceptions;

using System;
using System.Runtime.Serialization;

[Serializable]
public class FittingCountryBlacklistedDataCollectionException : BaseConsentException
{
    public FittingCountryBlacklistedDataCollectionException() { }

    /// <summary>
    /// A single string is taken as the whole message and leaves Featurekey null.
    /// </summary>
    public FittingCountryBlacklistedDataCollectionException(
     string message) : base(message)
    {
    }

    /// <summary>
    /// The feature key is stored but left out of the text; only the country name appears in the
    /// message.
    /// </summary>
    public FittingCountryBlacklistedDataCollectionException(
     string featureKey, string isoCountryName) : base(featureKey, $"Fitting country: { isoCountryName } does not allow data collection")
    {
    }

    public FittingCountryBlacklistedDataCollectionException(
     string message, Exception innerException) : base(message, innerException)
    {
    }

    protected FittingCountryBlacklistedDataCollectionException(
     SerializationInfo serializationInfo,
     StreamingContext streamingContext) : base(serializationInfo, streamingContext)
    {
    }
}
