using Component.CloudProMobile.CloudProgrammer.Models;

namespace Component.CloudProMobile.CloudProgrammer.Services;

/// <summary>
/// Provider of the CloudProgrammer options.
/// </summary>
public interface ICloudProgrammerOptionsProvider
{
    /// <summary>
    /// Consumers receive this instance itself and can change the shared settings through it.
    /// </summary>
    CloudProgrammerOptions Options { get; }
}
