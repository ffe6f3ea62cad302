using System;
using FapiProtocol.Core.Contracts;

namespace FapiProtocol.Core.Models
{
    internal class FapiContract : IFapiContract
    {
        public FapiContract(int id, int majorVersion, int minorVersion)
        {
            Id = id;
            // Only major and minor are given, so Build and Revision are -1. Such a version
            // compares lower than one with an explicit build, such as 1.2.0.
            Version = new(majorVersion, minorVersion);
        }

        public int Id { get; }

        public Version Version { get; }
    }
}
