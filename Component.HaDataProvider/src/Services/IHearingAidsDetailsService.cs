/*
 * Contract for asynchronously fetching hearing aid serial numbers and verifying a given left and
 * right pair, with a boolean result.
 */
using System.Threading.Tasks;
using Component.HaDataProvider.Models;

namespace Component.HaDataProvider.Services
{
    public interface IHearingAidsDetailsService
    {
        Task<HearingAidsDetails> GetHearingAidsSerialNumbersAsync();
        Task<bool> VerifyHearingAidsSerialNumbers(string leftSerialNumber, string rightSerialNumber);
    }
}
