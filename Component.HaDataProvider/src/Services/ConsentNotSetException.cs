/*
 * Defines an exception that carries a Consent flag and keeps it through runtime serialization:
 * GetObjectData stores it under the property's name and the protected constructor reads it back.
 * Constructors without a consent argument leave Consent false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;


namespace Component.HaDataProvider.Services
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class ConsentNotSetException : Exception
    {
        /// <summary>
        /// Only the constructors assign this, so the value is fixed once the exception exists.
        /// </summary>
        public bool Consent { get; private set; }


        public ConsentNotSetException()
        { }


        public ConsentNotSetException(string message)
            : base(message)
        { }


        public ConsentNotSetException(string message, Exception innerException)
            : base(message, innerException)
        { }


        public ConsentNotSetException(bool consent)
        {
            Consent = consent;
        }


        public ConsentNotSetException(bool consent, string message)
            : base(message)
        {
            Consent = consent;
        }


        public ConsentNotSetException(bool consent, string message, Exception innerException)
            : base(message, innerException)
        {
            Consent = consent;
        }


        protected ConsentNotSetException(
            SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
            // With null info nothing is read and Consent stays false.
            if (serializationInfo is not null)
            {
                Consent = serializationInfo.GetBoolean(nameof(Consent));
            }
        }


        public override void GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
            if (info is not null)
            {
                // Base data is stored first so the message and inner exception survive as well.
                base.GetObjectData(info, context);
                // The key comes from nameof, matching the read in the protected constructor, so
                // renaming the property changes both sides together.
                info.AddValue(nameof(Consent), Consent);
            }
        }
    }
}
