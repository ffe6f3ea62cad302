namespace FapiProtocol.Core.Internals.Accessory
{
    /// <summary>
    /// Gathers what a connection needs to authenticate and sign its requests.
    /// </summary>
    internal interface IFapiAccessoryArgsFactory
    {
        /// <summary>
        /// The certificate, the key provider and the calculations for one connection.
        /// </summary>
        FapiServiceInitializationArgs CreateFapiAccessoryInitializationArgs();
    }
}
