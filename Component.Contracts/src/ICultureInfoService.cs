using System.Globalization;

namespace Component.Contracts
{
    /// <summary>
    /// The culture the app shows its texts in.
    /// </summary>
    public interface ICultureInfoService
    {
        /// <summary>
        /// The current culture.
        /// </summary>
        CultureInfo GetCurrentCulture();
    }
}
