namespace Component.Branding.Abstractions
{
    /// <summary>
    /// A private-label brand, whose images carry its name.
    /// </summary>
    public interface IPrivateLabel
    {
        /// <summary>
        /// The label's name, put into its image names.
        /// </summary>
        string Name { get; }
    }
}
