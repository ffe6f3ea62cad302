using Component.Telecare.Connection.Services.Interfaces;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;

namespace DRALADEX.Core.Services.Repositories;

/// <summary>
/// The wearer's hearing-care professional as Telecare knows them: the practice info the
/// Telecare connection looks up for the stored serial numbers.
/// </summary>
public class AudiologistRepository : IAudiologistRepository
{
    private readonly IPracticeInfoService _practiceInfoService;

    /// <summary>
    /// Uses the Telecare connection's practice info.
    /// </summary>
    public AudiologistRepository(IPracticeInfoService practiceInfoService)
    {
        _practiceInfoService = practiceInfoService;
    }

    /// <summary>
    /// The professional's name and practice address with the state of the lookup; no information
    /// when the lookup found none.
    /// </summary>
    public async Task<HcpInformationWrapper> GetAsync()
    {
        var practiceInfo = await _practiceInfoService.GetHcpInformation();
        var model = practiceInfo.Model;
        return new HcpInformationWrapper
        {
            ResultState = practiceInfo.ResultState,
            HcpInformation = model is null
                ? null
                : new HcpInformation
                {
                    HcpName = model.FirstName + ' ' + model.LastName,
                    PracticeAddress = $"{model.Street}, {model.ZipCode} {model.City}, {model.CountryCode}"
                }
        };
    }
}
