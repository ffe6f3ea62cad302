namespace Component.Telecare.Connection.Models;

/// <summary>
/// The generated login of a Telecare connection.
/// </summary>
public class UserCredentials
{
    public string UserName { get; set; }

    public string Password { get; set; }
}
