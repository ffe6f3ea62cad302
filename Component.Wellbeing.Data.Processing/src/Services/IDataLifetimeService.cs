/*
 * Contract for a service that is set up through a parameterless Initialize call.
 */
namespace Component.Wellbeing.Data.Processing.Services;

public interface IDataLifetimeService
{
    void Initialize();
}
