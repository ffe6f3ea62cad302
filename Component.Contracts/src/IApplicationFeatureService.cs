/*
 * Contract mapping a feature name string to a FeatureStatus value returned through a Task.
 */
using Component.Contracts.Models;
using System.Threading.Tasks;

namespace Component.Contracts
{
    public interface IApplicationFeatureService
    {
        Task<FeatureStatus> GetApplicationFeatureStatus(string featureName);
    }
}
