/*
 * Mutable holder pairing a token string with a separate payload string.
 */
namespace Component.Contracts.Models
{
    public class AuthenticationToken
    {
        public string Token { get; set; }
        public string Payload { get; set; }
    }
}
