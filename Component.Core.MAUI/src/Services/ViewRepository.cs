using Component.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Core.MAUI.Services;

/// <summary>
/// Builds the view registered at a path from the service provider, with the binding context given
/// or the one its view model factory creates.
/// </summary>
public class ViewRepository : IViewRepository
{
    private readonly IServiceProvider _serviceProvider;
    private readonly Dictionary<string, (Type View, Type ViewModelFactory)> _views = new();

    public ViewRepository(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public Task Register<TView, TViewModelFactory>(string viewPath) where TViewModelFactory : IViewModelFactory
    {
        _views[viewPath] = (typeof(TView), typeof(TViewModelFactory));
        return Task.CompletedTask;
    }

    public Task Register<TView>(string viewPath)
    {
        _views[viewPath] = (typeof(TView), null);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Null when nothing is registered at the path.
    /// </summary>
    public async Task<TView> Retrieve<TView>(string viewPath, object bindingContext = null)
    {
        if (!_views.TryGetValue(viewPath, out var registration))
        {
            return default;
        }

        var view = ActivatorUtilities.GetServiceOrCreateInstance(_serviceProvider, registration.View);
        if (bindingContext is null && registration.ViewModelFactory is not null)
        {
            var factory = (IViewModelFactory)ActivatorUtilities.GetServiceOrCreateInstance(_serviceProvider, registration.ViewModelFactory);
            bindingContext = await factory.CreateViewModel(viewPath);
        }

        if (bindingContext is not null)
        {
            ((BindableObject)view).BindingContext = bindingContext;
        }

        return (TView)view;
    }
}
