/*
 * Contract for activating one feature, told whether a consent switch triggered it.
 */
namespace Component.Consent.Abstraction.Services;

using System.Threading.Tasks;

public interface IFeatureActivationProvider
{
    Task Activate(bool isRequestFromConsentSwitch);
}
