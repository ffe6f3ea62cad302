/*
 * Parses a JWT string and returns the value of the first claim with the requested type, or null
 * when no claim matches; text that is not in JWT form throws ArgumentException.
 */
using System.IdentityModel.Tokens.Jwt;
using Component.Telecare.AsyncRemoteFitting.Interfaces;

namespace Component.Telecare.AsyncRemoteFitting.Services
{
    public class JwtTokenHandlerService : IJwtTokenHandlerService
    {
        public string? GetClaimValueFromToken(string jwtToken, string claimType)
        {
            var tokenHandler = new JwtSecurityTokenHandler();

            if (!tokenHandler.CanReadToken(jwtToken))
                throw new ArgumentException("Invalid JWT token format");

            var token = tokenHandler.ReadJwtToken(jwtToken);
            return token.Claims.FirstOrDefault(c => c.Type == claimType)?.Value;
        }
    }
}
