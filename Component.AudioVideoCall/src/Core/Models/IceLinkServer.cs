/*
 * Server entry holding an endpoint and credentials, mapped to the JSON keys Url, Username and
 * Password. The parameterless constructor lets Newtonsoft.Json create an instance before it fills
 * the properties.
 */
using Newtonsoft.Json;

namespace Component.AudioVideoCall.Core.Models
{
    public class IceLinkServer
    {
        /// <summary>
        /// The C# name Endpoint differs from its JSON key, so Url is the name that appears in the
        /// JSON.
        /// </summary>
        [JsonProperty("Url")]
        public string Endpoint { get; set; }
        [JsonProperty("Username")]
        public string Username { get; set; }
        [JsonProperty("Password")]
        public string Password { get; set; }

        public IceLinkServer() { }

        public IceLinkServer(string urlEndpoint, string username, string password)
        {
            Endpoint = urlEndpoint;
            Username = username;
            Password = password;
        }

        /// <summary>
        /// Renders all three values as labelled lines separated by Environment.NewLine, with no
        /// trailing newline.
        /// </summary>
        public override string ToString()
        {
            return $"Url: {Endpoint}{Environment.NewLine}" +
                $"Username: {Username}{Environment.NewLine}" +
                $"Password: {Password}";
        }
    }
}
