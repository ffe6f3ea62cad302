namespace Component.Contracts.Models
{
    /// <summary>
    /// A popup page as the contracts see it, without the popup library's type.
    /// </summary>
    public interface IPopupPage
    {
    }
}
