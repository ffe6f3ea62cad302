using System.Threading.Tasks;

namespace Component.Wellbeing.Contracts.Services;

/// <summary>
/// Questions about the connected hearing aids.
/// </summary>
public interface IHearingSystemFacade
{
    Task<bool> IsStepCounterSupported();
}
