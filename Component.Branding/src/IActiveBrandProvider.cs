/*
 * Abstraction that supplies the currently active brand asynchronously to the branding service.
 */
using Component.Branding.Abstractions;

namespace Component.Branding
{
    public interface IActiveBrandProvider
    {
        Task<IBrand> GetActiveBrand();
    }
}
