/*
 * Contract building a view model, typed only as object, for a given view path string.
 */
using System.Threading.Tasks;

namespace Component.Contracts
{
    public interface IViewModelFactory
    {
        Task<object> CreateViewModel(string viewPath);
    }
}
