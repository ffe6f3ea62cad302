namespace Component.Contracts.Models
{
    /// <summary>
    /// Outcome of a logout or account deletion.
    /// </summary>
    public class AuthenticationResult
    {
        public bool IsSuccess { get; set; }
    }
}
