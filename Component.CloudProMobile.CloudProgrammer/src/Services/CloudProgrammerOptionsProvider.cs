/*
 * Holds one default-valued options instance, created in the constructor and returned on every
 * read.
 */
namespace Component.CloudProMobile.CloudProgrammer.Services;

/// <inheritdoc/>
public class CloudProgrammerOptionsProvider : ICloudProgrammerOptionsProvider
{
    public CloudProgrammerOptionsProvider() { Options = new(); }

    public Models.CloudProgrammerOptions Options { get; }
}
