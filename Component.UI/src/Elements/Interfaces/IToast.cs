using System.Drawing;
using System.Threading.Tasks;

namespace Component.UI.Elements.Interfaces
{
    /// <summary>
    /// A toast message being configured; Show displays it.
    /// </summary>
    public interface IToast
    {
        /// <summary>
        /// Sets the text.
        /// </summary>
        IToast WithMessage(string message);

        /// <summary>
        /// Sets the background colour.
        /// </summary>
        IToast WithBackgroundColor(Color color);

        /// <summary>
        /// Sets the text colour.
        /// </summary>
        IToast WithTextColor(Color color);

        /// <summary>
        /// Whether the toast is moved clear of the navigation bar.
        /// </summary>
        IToast WithHasNavBarTranslation(bool hasNavBarTranslation);

        /// <summary>
        /// Shows the toast.
        /// </summary>
        Task Show();
    }
}
