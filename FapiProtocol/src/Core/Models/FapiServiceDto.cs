using System;
using System.Collections.Generic;

namespace FapiProtocol.Core.Models
{
    public class FapiServiceDto
    {
        public FapiServiceDto(string name, int serviceId, Version version)
        {
            Name = name;
            // A negative id wraps to a large value; for example, -1 becomes 4294967295.
            ServiceId = (uint)serviceId;
            Version = version;
        }

        public int MajorVersion => Version.Major;

        public int MinorVersion => Version.Minor;

        public string Name { get; }

        public uint ServiceId { get; }

        public Version Version { get; }

        /// <summary>
        /// Equality uses only ServiceId and Version, which is compared by value. Name is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is FapiServiceDto serviceDto))
            {
                return false;
            }

            return ServiceId == serviceDto.ServiceId && Version == serviceDto.Version;
        }

        public override int GetHashCode()
        {
            var hashCode = 1929972054;
            hashCode = hashCode * -1521134295 + EqualityComparer<Version>.Default.GetHashCode(Version);
            hashCode = hashCode * -1521134295 + ServiceId.GetHashCode();
            hashCode = hashCode * -1521134295 + MajorVersion.GetHashCode();
            hashCode = hashCode * -1521134295 + MinorVersion.GetHashCode();
            return hashCode;
        }

        public override string ToString()
        {
            return $"Name: {Name}; Id: {ServiceId}; Version: {Version}";
        }
    }
}
