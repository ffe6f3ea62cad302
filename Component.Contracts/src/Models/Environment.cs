namespace Component.Contracts.Models
{
    /// <summary>
    /// The backend environment the app talks to.
    /// </summary>
    public enum Environment
    {
        Production,
        Staging,
        Development,
        Unknown,
        Prod = Production,
        Stg = Staging,
        QA = Staging,
        Dev = Development
    }
}
