/*
 * Builds an HTTP Basic authorization header value from the username and password held in secure
 * configuration.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Component.Contracts;

namespace Component.HaDataProvider.Utils
{
    /// <inheritdoc/>
    public class AuthenticationHelper : IAuthenticationHelper
    {
        private readonly ISecureConfigurationService _secureConfigurationService;

        /// <summary>
        /// Constructor
        /// </summary>
        public AuthenticationHelper(ISecureConfigurationService secureConfigurationService)
        {
            _secureConfigurationService = secureConfigurationService;
        }

        /// <inheritdoc/>
        public async Task<string> GetBasicAuthToken()
        {
            var authUserName = await _secureConfigurationService.GetConfiguration(ConfigurationConstant.RtAppBasicAuthUsername);
            var authPwd = await _secureConfigurationService.GetConfiguration(ConfigurationConstant.RtAppBasicAuthPassword);

            // The pair is joined with a colon, UTF-8 encoded and Base64 encoded: username "u" and
            // password "p" give "u:p", then "dTpw", and the method returns "Basic dTpw". A null
            // value becomes an empty string in the interpolation.
            var token = $"{authUserName}:{authPwd}";
            var encodedToken = Convert.ToBase64String(Encoding.UTF8.GetBytes(token));
            return $"Basic {encodedToken}";
        }
    }
}
