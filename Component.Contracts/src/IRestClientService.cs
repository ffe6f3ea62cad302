namespace Component.Contracts
{
    /// <summary>
    /// Creates REST clients for API interfaces.
    /// </summary>
    public interface IRestClientService
    {
        /// <summary>
        /// A client for the API interface T.
        /// </summary>
        T CreateClient<T>();
    }
}
