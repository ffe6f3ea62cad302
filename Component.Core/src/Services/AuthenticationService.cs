/*
 * Routes token, logout and account-deletion requests to providers registered per scope.
 * Registration resolves TProvider from the service provider once and records only its concrete
 * runtime type under the scope. There is one map for each of the three kinds, so a single scope
 * can have all three. Each later request resolves that concrete type again from the service
 * provider and calls it. Providers must be registered before they are used: GetToken throws for an
 * unknown scope, while Logout and DeleteAccount return null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Logging;
using Microsoft.Extensions.Logging;

namespace Component.Core.Services
{
    public class AuthenticationService : IAuthenticationService
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly ILogger<AuthenticationService> _logger;

        /// <summary>
        /// Maps each scope to a concrete provider type. Instances are not cached here, so their
        /// lifetime follows the container registration.
        /// </summary>
        private readonly IDictionary<string, Type> _tokenProviderRepository = new Dictionary<string, Type>();
        private readonly IDictionary<string, Type> _logoutProviderRepo = new Dictionary<string, Type>();
        private readonly IDictionary<string, Type> _deleteAccountProviderRepo = new Dictionary<string, Type>();

        public AuthenticationService(IServiceProvider serviceProvider, ILogger<AuthenticationService> logger)
        {
            _serviceProvider = serviceProvider;
            _logger = logger;
        }

        public Task RegisterTokenProvider<TTokenProvider>(string scope) where TTokenProvider : IAuthenticationTokenProvider
        {
            _logger.LogInformation($"Registering token provider {typeof(TTokenProvider)} for the scope {scope}");
            return Register<TTokenProvider>(scope, _tokenProviderRepository);
        }

        public Task<AuthenticationToken> GetToken(string scope, bool silent = false)
        {
            _logger.LogInformation($"Getting token for the scope {scope}, IsSilent: {silent}");
            // Checked here because GetProvider returns null for a missing scope, and calling
            // GetToken on that null would fail with a NullReferenceException instead of this
            // clearer error.
            if (!_tokenProviderRepository.ContainsKey(scope))
            {
                throw new ArgumentException($"Authentication token provider for the given scope: {scope} is not registered");
            }

            return GetProvider<IAuthenticationTokenProvider>(scope, _tokenProviderRepository).GetToken(silent);
        }

        public Task RegisterLogoutProvider<T>(string scope) where T : ILogoutProvider
        {
            return Register<T>(scope, _logoutProviderRepo);
        }

        public async Task<AuthenticationResult?> Logout(string scope)
        {
            var logoutProvider = GetProvider<ILogoutProvider>(scope, _logoutProviderRepo);
            if (logoutProvider is null)
                return null;

            return await logoutProvider.Logout();
        }

        public Task RegisterDeleteAccountProvider<T>(string scope) where T : IDeleteAccountProvider
        {
            return Register<T>(scope, _deleteAccountProviderRepo);
        }

        public async Task<AuthenticationResult?> DeleteAccount(string scope)
        {
            var deleteProvider = GetProvider<IDeleteAccountProvider>(scope, _deleteAccountProviderRepo);
            if (deleteProvider is null)
                return null;

            return await deleteProvider.DeleteAccount();
        }

        private Task Register<TProvider>(string scope, IDictionary<string, Type> repo)
        {
            // Resolving here confirms that TProvider is registered in the container; if it is not,
            // the attempt is only logged and nothing is stored.
            var provider = _serviceProvider.GetService(typeof(TProvider));
            if (provider is null)
            {
                _logger.LogWarning($"provider {typeof(TProvider)} was not regsitered in the dependency injection conatiner.");
                return Task.CompletedTask;
            }

            // The first registration for a scope wins; a second one is logged and ignored rather
            // than replacing it.
            if (repo.ContainsKey(scope))
            {
                _logger.LogWarning($"provider {typeof(TProvider)} for the given scope: {scope} is already registered.");
                return Task.CompletedTask;
            }

            // Stores the runtime type rather than TProvider, so GetProvider later resolves by that
            // concrete type.
            repo.Add(scope, provider.GetType());
            _logger.LogInformation($"provider {typeof(TProvider)} for the given scope {scope} regsitered successfully");
            return Task.CompletedTask;
        }

        private TProvider? GetProvider<TProvider>(string scope, IDictionary<string, Type> repo)
        {
            // A missing scope gives default, which is null for the interface types used by the
            // callers here.
            if (!repo.ContainsKey(scope))
            {
                _logger.LogWarning($"provider for the given scope: {scope} was not registered.");
                return default;
            }

            var tokenProviderType = repo[scope];
            return (TProvider) _serviceProvider.GetService(tokenProviderType);
        }
    }
}
