/*
 * Converts a service descriptor into a DTO that keeps the service id and a major.minor version.
 */
using System;
using FapiProtocol.Core.Models;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiProtocol.Core.Internals
{
    internal static class FapiServiceDescriptorExtension
    {
        public static FapiServiceDto ToFapiServiceDto(this FapiServiceDescriptor fapiServiceDescriptor)
        {
            // The Version constructor throws on negative parts.
            var version = new Version(fapiServiceDescriptor.MajorVersion, fapiServiceDescriptor.MinorVersion);
            // The name field is always left empty.
            return new FapiServiceDto("", fapiServiceDescriptor.ServiceId, version);
        }
    }
}
