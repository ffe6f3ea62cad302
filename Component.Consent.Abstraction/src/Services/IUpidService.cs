/*
 * Contract for getting a unique patient id, optionally by fitting country code, and for resetting
 * it.
 */
namespace Component.Consent.Abstraction.Services;

using System.Threading.Tasks;

public interface IUpidService
{
    Task<string> GetUniquePatientId(string fittingCountryCode);
    
    Task<string> GetUniquePatientId();
    
    Task ResetUniquePatientId();
}
