namespace Component.Telecare.Connection.Contracts;

/// <summary>
/// Implemented by the app: stores the tokens of a new connection.
/// </summary>
public interface IStoreAuthenticationInformationService
{
    void StoreAuthenticationInformation(string authToken, string refreshToken, string installationId, int expiresIn, int refreshTokenExpiresIn);
}
