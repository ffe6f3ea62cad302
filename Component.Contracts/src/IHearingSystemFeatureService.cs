/*
 * Contract resolving a feature name to an IHearingSystemFeature, whose status and change event
 * callers can observe.
 */
using Component.Contracts.Models;
using System.Threading.Tasks;

namespace Component.Contracts
{
    public interface IHearingSystemFeatureService
    {
        Task<IHearingSystemFeature> GetHearingSystemFeature(string featureName);
    }
}
