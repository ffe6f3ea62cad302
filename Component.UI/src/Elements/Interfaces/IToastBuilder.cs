namespace Component.UI.Elements.Interfaces
{
    /// <summary>
    /// Starts a toast message.
    /// </summary>
    public interface IToastBuilder
    {
        /// <summary>
        /// A new toast to configure and show.
        /// </summary>
        IToast Create();
    }
}
