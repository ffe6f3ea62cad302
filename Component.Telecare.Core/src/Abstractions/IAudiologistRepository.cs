using Component.Telecare.Core.Abstractions.Models;

namespace Component.Telecare.Core.Abstractions;

/// <summary>
/// The information about the wearer's hearing-care professional.
/// </summary>
public interface IAudiologistRepository
{
    Task<HcpInformationWrapper> GetAsync();
}
