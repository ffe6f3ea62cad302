using System.Globalization;

namespace Component.Contracts
{
    /// <summary>
    /// Culture lookups built on <see cref="ICultureInfoService"/>.
    /// </summary>
    public static class CultureInfoServiceExtensions
    {
        private const string ArabicLanguageName = "ar";

        /// <summary>
        /// The current culture, or the invariant (English) culture when the current one is Arabic.
        /// </summary>
        public static CultureInfo GetCultureInfoOrFallbackForArabic(this ICultureInfoService cultureInfoService)
        {
            var cultureInfo = cultureInfoService.GetCurrentCulture();
            return cultureInfo.TwoLetterISOLanguageName == ArabicLanguageName ? CultureInfo.InvariantCulture : cultureInfo;
        }
    }
}
