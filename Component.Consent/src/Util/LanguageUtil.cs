/*
 * Publishes a fixed, read-only list of 33 cultures, each built from a culture code with hard-coded
 * native and English display names. A private CultureInfo subclass resolves everything else from
 * the code through the base constructor and only overrides the two name properties. As a result,
 * the names shown for these languages come from this table rather than from the platform's culture
 * data.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Component.Consent.Util;

public static class LanguageUtil
{
    /// <summary>
    /// The ReadOnlyCollection wrapper makes Add or Remove through the IList interface throw
    /// NotSupportedException, and readonly stops the reference from being replaced. Entries keep
    /// the order written here, which is not alphabetical (Thai sits after Spanish, Slovak is last).
    /// All entries are built when the type initializes, so a code the base CultureInfo constructor
    /// rejects fails that initialization.
    /// </summary>
    public static readonly IList<CultureInfo> OperationalLanguages = new ReadOnlyCollection<CultureInfo>(new List<CultureInfo>
    {
        // English
        new CustomCultureInfo("en", "English", "English"),
        // Arabic
        new CustomCultureInfo("ar", "العربية", "Arabic"),
        // Czech
        new CustomCultureInfo("cs", "Čeština", "Czech"),
        // Danish
        new CustomCultureInfo("da", "Dansk", "Danish"),
        // German
        new CustomCultureInfo("de", "Deutsch", "German"),
        // Greek
        new CustomCultureInfo("el", "Ελληνικά", "Greek"),
        // Spanish
        new CustomCultureInfo("es", "Español", "Spanish"),
        // Thai
        new CustomCultureInfo("th", "ไทย", "Thai"),
        // Estonian
        new CustomCultureInfo("et", "Eesti", "Estonian"),
        // Finnish
        new CustomCultureInfo("fi", "Suomi", "Finnish"),
        // French
        new CustomCultureInfo("fr", "Français", "French"),
        // Hungarian
        new CustomCultureInfo("hu", "Magyar", "Hungarian"),
        // Indonesian
        new CustomCultureInfo("id", "Bahasa Indonesia", "Indonesian"),
        // Italian
        new CustomCultureInfo("it", "Italiano", "Italian"),
        // Swedish
        new CustomCultureInfo("sv", "Svenska", "Swedish"),
        // Japanese
        new CustomCultureInfo("ja", "日本語", "Japanese"),
        // Korean
        new CustomCultureInfo("ko", "한국어", "Korean"),
        // Lithuanian
        new CustomCultureInfo("lt", "Lietuvių", "Lithuanian"),
        // Latvian
        new CustomCultureInfo("lv", "Latviešu", "Latvian"),
        // Norwegian Bokmål
        new CustomCultureInfo("nb", "Norsk Bokmål", "Norwegian Bokmål"),
        // Dutch
        new CustomCultureInfo("nl", "Nederlands", "Dutch"),
        // Polish
        new CustomCultureInfo("pl", "Polski", "Polish"),
        // Portuguese (Brazil)
        new CustomCultureInfo("pt-BR", "Português (Brasil)", "Portuguese (Brazil)"),
        // Portuguese (Portugal)
        new CustomCultureInfo("pt-PT", "Português (Portugal)", "Portuguese (Portugal)"),
        // Romanian
        new CustomCultureInfo("ro", "Română", "Romanian"),
        // Russian
        new CustomCultureInfo("ru", "Русский", "Russian"),
        // Serbian
        new CustomCultureInfo("sr", "Српски", "Serbian"),
        // Turkish
        new CustomCultureInfo("tr", "Türkçe", "Turkish"),
        // Ukrainian
        new CustomCultureInfo("uk", "Українська", "Ukrainian"),
        // Vietnamese
        new CustomCultureInfo("vi", "Tiếng Việt", "Vietnamese"),
        // Chinese (Simplified)
        new CustomCultureInfo("zh", "中文 (简体)", "Chinese (Simplified)"),
        // Chinese (Traditional)
        new CustomCultureInfo("zh-Hant", "中文 (繁體)", "Chinese (Traditional)"),
        // Slovak
        new CustomCultureInfo("sk", "Slovenčina", "Slovak")
    });

    /// <summary>
    /// Because this class is private, outside code sees these entries only as CultureInfo.
    /// </summary>
    private class CustomCultureInfo : CultureInfo
    {
        private readonly string _nativeName;
        private readonly string _englishName;

        /// <summary>
        /// base(isoCode) resolves the culture data, such as Name, formats and calendar, from the
        /// platform, while the two display names come only from the arguments.
        /// </summary>
        public CustomCultureInfo(string isoCode, string nativeName, string englishName)
            : base(isoCode)
        {
            _nativeName = nativeName;
            _englishName = englishName;
        }

        /// <summary>
        /// Returns the constructor strings, for example "Deutsch" and "German" for "de", instead of
        /// the names the platform would supply.
        /// </summary>
        public override string NativeName => _nativeName;
        public override string EnglishName => _englishName;
    }
}
