/*
 * Wraps MAUI main-thread dispatch in an interface, with overloads for synchronous and asynchronous
 * work, with or without a result.
 */
using System;
using System.Threading.Tasks;

namespace Component.Permission.Maui
{
    public interface IMainThread
    {
        Task InvokeOnMainThreadAsync(Action action);
        Task<T> InvokeOnMainThreadAsync<T>(Func<T> func);
        Task InvokeOnMainThreadAsync(Func<Task> funcTask);
        Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask);
    }
}
