namespace Component.Contracts
{
    /// <summary>
    /// A view model that handles the back button itself.
    /// </summary>
    public interface IBackButtonAware
    {
        /// <summary>
        /// Run instead of the default back navigation.
        /// </summary>
        System.Windows.Input.ICommand BackCommand { get; }
    }
}
