using System.Threading.Tasks;

namespace Component.Contracts
{
    /// <summary>
    /// Shows the app's alert dialogs.
    /// </summary>
    public interface IAlertService
    {
        /// <summary>
        /// Shows an alert and reports whether the accept button was chosen.
        /// </summary>
        Task<bool> CreateAlert(string message, string title = "", string accept = "", string cancel = "", string icon = "");
    }
}
