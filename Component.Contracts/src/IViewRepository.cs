/*
 * Contract registering view types by path, optionally with a factory type, and retrieving them
 * with an optional binding context.
 */
using System.Threading.Tasks;

namespace Component.Contracts
{
    public interface IViewRepository
    {
        Task Register<TView, TViewModelFactory>(string viewPath) where TViewModelFactory : IViewModelFactory;
        Task Register<TView>(string viewPath);
        Task<TView> Retrieve<TView>(string viewPath, object bindingContext = null);
    }
}
