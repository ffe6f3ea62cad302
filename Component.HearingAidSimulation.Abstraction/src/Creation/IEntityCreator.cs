/*
 * Contract for one asynchronous step that writes a creator's entities to storage.
 */
using System.Threading.Tasks;

namespace Component.HearingAidSimulation.Abstraction.Creation
{
    public interface IEntityCreator
    {
        Task InsertEntity();
    }
}
