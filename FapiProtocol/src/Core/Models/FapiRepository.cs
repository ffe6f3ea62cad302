using System;
using System.Collections.Generic;
using System.Linq;

namespace FapiProtocol.Core.Models
{
    public static class FapiRepository
    {
        public static IEnumerable<FapiServiceDto> AvailableFapiServices { get; set; }

        public static Version GetContractVersion(uint serviceId)
        {
            // Throws if AvailableFapiServices is null, or if it does not hold exactly one entry
            // for the id. It must be set before first use.
            return AvailableFapiServices.Single(x => x.ServiceId == serviceId).Version;
        }
    }
}
