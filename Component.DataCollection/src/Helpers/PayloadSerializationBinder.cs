/*
 * Limits binding to one type: a type name equal to DataTrackingPayload's full name resolves to
 * that type, and every other name resolves to null.
 */
using System;
using System.Runtime.Serialization;
using Component.DataCollection.Models;

namespace Component.DataCollection.Helpers;

internal sealed class PayloadSerializationBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName.Equals(typeof(DataTrackingPayload).FullName))
            return typeof(DataTrackingPayload);
        return null;
    }
}
