/*
 * Defines the actions offered in the settings menu. Each entry carries a localization key,
 * optional helper text and a row-enabled flag, and reports through a bool whether its action went
 * ahead. The consent entry opens the consent management page and always returns true. The
 * usage-tracker entry resets the tracker and always returns true. The restart-chat entry asks the
 * user through an alert and returns the alert's result. In the base class, IsEnabled and
 * InvokeAlertWithIcon return false, so entries that don't override them show no check mark and, in
 * the icon menu, report no success.
 */
using Component.DigitalAssistant.Configuration;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Utility;
using Component.Contracts;

namespace Component.DigitalAssistant.Chat.MenuEntries
{
    public abstract class MenuEntry
    {
        /// <summary>
        /// Returns true when the action took effect; SettingsMenu restarts the conversation after a
        /// true result only for restart, environment-switch and revert entries.
        /// </summary>
        public abstract Task<bool> Invoke();

        public string LocalizationKey { get; }

        /// <summary>
        /// Stays null when the single-argument constructor is used, and SettingsMenu then shows an
        /// empty description.
        /// </summary>
        public string HelperText { get; }

        protected MenuEntry(string localizationKey)
        {
            this.LocalizationKey = localizationKey;
        }

        protected MenuEntry(string localizationKey, string helperText)
        {
            this.LocalizationKey = localizationKey;
            this.HelperText = helperText;
        }

        /// <summary>
        /// A true result makes SettingsMenu put a check-mark prefix before the entry's text.
        /// </summary>
        public virtual Task<bool> IsEnabled()
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// The icon menu calls this instead of Invoke for restart and revert entries, so the base
        /// result of false means no restart follows.
        /// </summary>
        public virtual Task<bool> InvokeAlertWithIcon()
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// Set by SettingsMenu when the entry is created and copied into the icon row's IsEnabled.
        /// </summary>
        public bool IsMenuRowItemEnabled { get; set; }
    }

    public class OpenConsentPageMenuEntry : MenuEntry
    {
        private readonly IDigitalAssistantConsentAdapter _digitalAssistantConsentAdapter;

        public OpenConsentPageMenuEntry(IDigitalAssistantConsentAdapter digitalAssistantConsentAdapter) : base(LocalizationKeys.Consent)
        {
            _digitalAssistantConsentAdapter = digitalAssistantConsentAdapter;
        }

        public override async Task<bool> Invoke()
        {
            await _digitalAssistantConsentAdapter.NavigateToConsentManagementPage();
            return true;
        }
    }

    public class ResetUsageTrackerMenuEntry : MenuEntry
    {
        private readonly IDigitalAssistantUsageTracker _digitalAssistantUsageTracker;

        /// <summary>
        /// This key is a literal text rather than a LocalizationKeys member, so SettingsMenu looks
        /// it up through the localization service as it stands.
        /// </summary>
        public ResetUsageTrackerMenuEntry(IDigitalAssistantUsageTracker digitalAssistantUsageTracker) : base("Reset usage tracker")
        {
            _digitalAssistantUsageTracker = digitalAssistantUsageTracker;
        }

        public override async Task<bool> Invoke()
        {
            await _digitalAssistantUsageTracker.Reset();
            return true;
        }
    }

    public class RestartChatMenuEntry : MenuEntry
    {
        private readonly IDigitalAssistantClientAdapter _digitalAssistantClientAdapter;
        private readonly ILocalizationService _localizationService;

        public RestartChatMenuEntry(IDigitalAssistantClientAdapter digitalAssistantClientAdapter, ILocalizationService localizationService) : base(LocalizationKeys.NewChatTitle)
        {
            _localizationService = localizationService;
            _digitalAssistantClientAdapter = digitalAssistantClientAdapter;
        }

        public override async Task<bool> Invoke()
        {
            // The arguments are message, an empty title, confirm text and cancel text, and the
            // bool comes straight from the adapter's alert.
            return await _digitalAssistantClientAdapter.CreateAlert(Localize(LocalizationKeys.RestartChatInformation), string.Empty, Localize(LocalizationKeys.RestartChat), Localize(LocalizationKeys.Cancel));
        }

        public override async Task<bool> InvokeAlertWithIcon()
        {
            // This is the same confirmation with a localized title and the alert icon; the icon
            // menu uses it in place of Invoke.
            return await _digitalAssistantClientAdapter.CreateAlertWithIcon(Localize(LocalizationKeys.RestartChatInformation), Localize(LocalizationKeys.RestartChatTitle), Localize(LocalizationKeys.RestartChat), Localize(LocalizationKeys.Cancel), Icons.AlertIcon);
        }

        private string Localize(string localizationKey)
        {
            return _localizationService.GetLocalizedString(localizationKey);
        }
    }
}
