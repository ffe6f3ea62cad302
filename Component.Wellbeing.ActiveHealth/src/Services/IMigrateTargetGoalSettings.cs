/*
 * A single awaitable migration of target goal settings, with no arguments or result.
 */
using System.Threading.Tasks;

namespace Component.Wellbeing.ActiveHealth.Services
{
    public interface IMigrateTargetGoalSettings
    {
        Task Migrate();
    }
}
