namespace Component.Contracts
{
    /// <summary>
    /// A view model that hears every navigation step of its page.
    /// </summary>
    public interface INavigable : INavigableTo, INavigableFrom
    {
    }
}
