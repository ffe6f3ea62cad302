using System.Drawing;
using System.Threading.Tasks;

namespace Component.Contracts
{
    /// <summary>
    /// Shows short messages over the current page.
    /// </summary>
    public interface IToastMessageService
    {
        /// <summary>
        /// Shows the message in the given colours for the given time in milliseconds.
        /// </summary>
        Task ShowToastMessage(string message, Color background, Color textColor, double durationMs);
    }
}
