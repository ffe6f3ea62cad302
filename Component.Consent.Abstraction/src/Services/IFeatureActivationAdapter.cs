/*
 * Contract for registering a provider type per feature key and activating a feature by key.
 */
namespace Component.Consent.Abstraction.Services;

using System.Threading.Tasks;

public interface IFeatureActivationAdapter
{
    Task Activate(string featurekey, bool isRequestFromConsentSwitch);
    void RegisterProvider<T>(string featurekey) where T : class;
}
