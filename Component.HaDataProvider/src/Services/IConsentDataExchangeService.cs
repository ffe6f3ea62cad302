/*
 * Contract for asynchronously sharing whether the user granted consent.
 */
using System.Threading.Tasks;

namespace Component.HaDataProvider.Services;

public interface IConsentDataExchangeService
{
	public Task ShareConsentDataAsync(bool isConsentGranted);
}
