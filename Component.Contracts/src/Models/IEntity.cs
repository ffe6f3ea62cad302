/*
 * Contract giving an entity a settable Id of type T, as IRepository requires.
 */
namespace Component.Contracts.Models
{
    public interface IEntity<T>
    {
        T Id { get; set; }
    }
}
