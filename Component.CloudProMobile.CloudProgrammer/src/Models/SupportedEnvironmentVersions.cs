/*
 * Fixed constants: backend DTO version 1 and operating system version 5.0.
 */
using System;

namespace Component.CloudProMobile.CloudProgrammer.Models
{
    internal static class SupportedEnvironmentVersions
    {
        public static int BackendDtoVersion => 1;

        public static Version OperatingSystemVersion { get; } = new(5, 0);
    }
}
