using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;

namespace Component.Core.Tests;

public class AuthenticationServiceTests
{
    private class TokenProvider : IAuthenticationTokenProvider
    {
        public Task<AuthenticationToken> GetToken(bool silent = false) =>
            Task.FromResult(new AuthenticationToken { Token = silent ? "silent" : "interactive" });
    }

    private class AccountProvider : ILogoutProvider, IDeleteAccountProvider
    {
        public Task<AuthenticationResult> Logout() => Task.FromResult(new AuthenticationResult { IsSuccess = true });
        public Task<AuthenticationResult> DeleteAccount() => Task.FromResult(new AuthenticationResult { IsSuccess = false });
    }

    private static AuthenticationService Create()
    {
        var services = new ServiceCollection();
        services.AddSingleton<TokenProvider>();
        services.AddSingleton<AccountProvider>();
        var provider = services.BuildServiceProvider();
        return new AuthenticationService(provider, NullLogger<AuthenticationService>.Instance);
    }

    [Fact]
    public async Task GetToken_AsksTheProviderRegisteredForTheScope()
    {
        var service = Create();
        await service.RegisterTokenProvider<TokenProvider>("Telecare");

        var token = await service.GetToken("Telecare", silent: true);

        Assert.Equal("silent", token.Token);
        await Assert.ThrowsAsync<ArgumentException>(() => service.GetToken("Other"));
    }

    [Fact]
    public async Task LogoutAndDeleteAccount_RouteToTheScopeProvider_AndGiveNullForAnUnknownScope()
    {
        var service = Create();
        await service.RegisterLogoutProvider<AccountProvider>("Telecare");
        await service.RegisterDeleteAccountProvider<AccountProvider>("Telecare");

        Assert.True((await service.Logout("Telecare")).IsSuccess);
        Assert.False((await service.DeleteAccount("Telecare")).IsSuccess);
        Assert.Null(await service.Logout("Other"));
        Assert.Null(await service.DeleteAccount("Other"));
    }

    [Fact]
    public async Task RegisterTokenProvider_NotInTheContainer_LeavesTheScopeUnregistered()
    {
        var service = new AuthenticationService(new ServiceCollection().BuildServiceProvider(), NullLogger<AuthenticationService>.Instance);

        await service.RegisterTokenProvider<TokenProvider>("Telecare");

        await Assert.ThrowsAsync<ArgumentException>(() => service.GetToken("Telecare"));
    }
}
