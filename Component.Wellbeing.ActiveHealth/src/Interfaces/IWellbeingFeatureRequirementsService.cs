/*
 * Asynchronously fetches the WellbeingFeatureRequirements model defined in the shared wellbeing
 * abstractions.
 */
using System.Threading.Tasks;
using Component.Wellbeing.Abstractions.Models;

namespace Component.Wellbeing.ActiveHealth.Interfaces
{
    public interface IWellbeingFeatureRequirementsService
    {
        Task<WellbeingFeatureRequirements> GetWellbeingFeatureRequirements();
    }
}
