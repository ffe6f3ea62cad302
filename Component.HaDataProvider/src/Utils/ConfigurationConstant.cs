using Component.Contracts.Models;

namespace Component.HaDataProvider.Utils
{
    /// <summary>
    /// Contains configuration keys and their values for the provider component. All values added should be non-sensitive. The only sensitive configurations
    /// that are supported for this component are authentication credentials for the rt-app-api.
    /// </summary>
    public static class ConfigurationConstant
    {
        /// <summary>
        /// Url for hear.com/data-provider endpoint rt-app-api (Dev)
        /// </summary>
        public static readonly string RtAppApiBaseUrlDev = "https://rtapp-api.cloudapi-dev.taltalin.com";

        /// <summary>
        /// Url for hear.com/data-provider endpoint rt-app-api (Staging)
        /// </summary>
        public static readonly string RtAppApiBaseUrlStaging = "https://rtapp-api.cloudapi-staging.taltalin.com";

        /// <summary>
        /// Url for hear.com/data-provider endpoint rt-app-api (Prod)
        /// </summary>
        public static readonly string RtAppApiBaseUrlProd = "https://rtapp-api.cloudapi.taltalin.com";

        /// <summary>
        /// Configuration key for basic authentication username for rt-app-api
        /// </summary>
        public static readonly ConfigurationKey<string> RtAppBasicAuthUsername = new("HaDataProvider", "RtAppBasicAuthUsername", null);

        /// <summary>
        /// Configuration key for basic authentication password for rt-app-api
        /// </summary>
        public static readonly ConfigurationKey<string> RtAppBasicAuthPassword = new("HaDataProvider", "RtAppBasicAuthPassword", null);
    }
}
