/*
 * Contract accepting an Action to run on the UI thread, awaitable through the returned Task.
 */
using System;
using System.Threading.Tasks;

namespace Component.Contracts
{
    public interface IUiThreadService
    {
        Task ExecuteOnUiThread(Action action);
    }
}
