/*
 * Builds the assistant's settings menu once, from the configured options, then shows it as an
 * action sheet: plain text rows through the client adapter, or icon rows through the popup helper.
 * Both sheets are built from one shared list of entries, and the index a sheet returns picks the
 * entry to invoke. A lock flag is raised while a sheet waits for a selection and cleared in its
 * selection callback. After a restart, environment-switch or revert entry succeeds, the
 * conversation is restarted through the supplied delegate.
 */
using Component.Contracts;
using Component.DigitalAssistant.Chat.MenuEntries;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Chat
{
    public class SettingsMenu
    {
        private readonly IEnumerable<SettingsMenuOption> _menuOptions;
        private readonly IDigitalAssistantClientAdapter _digitalAssistantClientAdapter;
        private readonly IDigitalAssistantPopupHelper _digitalAssistantPopupHelper;
        private readonly ILocalizationService _localizationService;
        /// <summary>
        /// Entries in display order. A sheet's selection index is used directly as an index into
        /// this list, so every sheet must have exactly one row per entry, in the same order.
        /// </summary>
        private readonly List<MenuEntry> _menuEntries;
        private readonly MenuEntryFactory _menuEntryFactory;
        private readonly Func<Task> _restartConversation;
        /// <summary>
        /// Delegates that start and stop a loading animation. Only the icon sheet uses them, and
        /// only around the revert entry.
        /// </summary>
        private readonly (Func<Task> startLoading, Func<Task> stopLoading) _animationLoaderTuple;
        /// <summary>
        /// Localization keys of the three entries whose icon-sheet labels come from
        /// StandardNodeTexts and that have their own images.
        /// </summary>
        private const string NewChatTitle = "DigitalAssistant_NewChatTitle";
        private const string Consent = "Settings_ConsentText";
        private const string RevertChanges = "DigitalAssistant_RevertChanges";
        private const string ConsentImage = "consent_pen.svg";
        private const string NewChatImage = "start_new_chat.svg";
        private const string RevertChangesImage = "revert_changes.svg";
        /// <summary>
        /// Prefix for entries whose IsEnabled returns true, so an enabled entry labelled "X" shows
        /// as "✓ X".
        /// </summary>
        private const string CheckedValue = "✓ ";
        /// <summary>
        /// Set while a sheet is open. It is cleared only inside the selection callbacks, including
        /// the out-of-range path.
        /// </summary>
        bool _isSettingMenuLocked = false;

        public SettingsMenu(
            MenuEntryFactory menuEntryFactory,
            Func<Task> restartConversation,
            (Func<Task> startLoading, Func<Task> stopLoading) animationLoaderTuple,
            IEnumerable<SettingsMenuOption> menuOptions,
            ILocalizationService localizationService,
            IDigitalAssistantClientAdapter digitalAssistantClientAdapter,
            IDigitalAssistantPopupHelper digitalAssistantPopupHelper)
        {
            _menuEntries = new List<MenuEntry>();
            _menuEntryFactory = menuEntryFactory;
            _restartConversation = restartConversation;
            _animationLoaderTuple = animationLoaderTuple;
            _menuOptions = menuOptions;
            _localizationService = localizationService;
            _digitalAssistantClientAdapter = digitalAssistantClientAdapter;
            _digitalAssistantPopupHelper = digitalAssistantPopupHelper;

            // Entries are built once here, so the option set passed to the constructor fixes the
            // menu for the lifetime of this instance.
            CreateSettingsMenu();
        }

        public async Task OpenSettingsActionSheet()
        {
            List<string> options = new List<string>();
            foreach (var menuEntry in _menuEntries)
            {
                string entryAndValue = await CreateMenuText(menuEntry);
                options.Add(entryAndValue);
            }
            // The lock is raised only after every row text has been awaited, so
            // IsSettingsMenuLocked still reports false while the labels are being built.
            LockSettingMenu();

            _digitalAssistantClientAdapter.ShowActionAlert(options, async (selection) =>
            {
                // A negative selection formats with a minus sign and fails the uint parse, so no
                // entry runs and control falls through to the unlock.
                if (uint.TryParse(selection.ToString(), out _))
                {
                    // Guards the upper bound. For example, selection 8 with 8 entries would
                    // otherwise throw on the list index.
                    if (selection < 0 || selection >= _menuEntries.Count)
                    {
                        UnlockSettingsMenu();
                        return;
                    }

                    MenuEntry currentEntry = _menuEntries[selection];
                    // Invoke reports whether the action succeeded, and only a successful action
                    // may restart the conversation.
                    if (await currentEntry?.Invoke()) await RestartChatIfNecessary(currentEntry);
                }
                UnlockSettingsMenu();
            }, _localizationService.GetLocalizedString(LocalizationKeys.Settings));
        }

        public async Task OpenSettingsWithMenuIconsActionSheet(StandardNodeTexts standardNodeTexts)
        {
            // Returns before taking the lock, so a null text set shows nothing and leaves the menu
            // unlocked.
            if (standardNodeTexts == null || _menuEntries == null) return;

            LockSettingMenu();
            List<SettingsMenuRowItem> settingsMenuRowItems = new List<SettingsMenuRowItem>();
            foreach (var menuEntry in _menuEntries)
            {
                SettingsMenuRowItem settingsMenuItem = await CreateSettingsMenuRowItem(menuEntry, standardNodeTexts);
                settingsMenuRowItems.Add(settingsMenuItem);
            }
            LockSettingMenu();

            await _digitalAssistantPopupHelper.ShowActionAlertWithMenuIcons(settingsMenuRowItems, async (selection) =>
            {
                // As in OpenSettingsActionSheet, a negative selection fails the uint parse and
                // skips to the unlock below, so a cancelled sheet still releases the lock.
                if (uint.TryParse(selection.ToString(), out _))
                {
                    if (selection < 0 || selection >= _menuEntries.Count)
                    {
                        UnlockSettingsMenu();
                        return;
                    }

                    MenuEntry currentEntry = _menuEntries[selection];
                    bool menuActionSuccess;
                    // The restart and revert entries use their icon-style confirmation,
                    // InvokeAlertWithIcon. Every other entry runs its plain Invoke.
                    if (currentEntry is RestartChatMenuEntry)
                    {
                        menuActionSuccess = await currentEntry?.InvokeAlertWithIcon();
                    }
                    else if (currentEntry is RevertChangesMenuEntry)
                    {
                        // The revert runs between the start and stop of the loading animation, so
                        // the animation covers its awaited work.
                        await _animationLoaderTuple.startLoading();
                        menuActionSuccess = await currentEntry?.InvokeAlertWithIcon();
                        await _animationLoaderTuple.stopLoading();
                    }
                    else
                    {
                        menuActionSuccess = await currentEntry?.Invoke();
                    }

                    if (menuActionSuccess) await RestartChatIfNecessary(currentEntry);
                }
                UnlockSettingsMenu();
            }, _localizationService.GetLocalizedString(LocalizationKeys.Settings));
        }

        /// <summary>
        /// Only these three entry types reset the conversation after success. Consent and the
        /// remaining debug entries leave the current chat running.
        /// </summary>
        private async Task RestartChatIfNecessary(MenuEntry currentEntry)
        {
            if (currentEntry == null) return;
            if (currentEntry is RestartChatMenuEntry
                || currentEntry is SwitchEnvironmentMenuEntry
                || currentEntry is RevertChangesMenuEntry)
            {
                await _restartConversation();
            }
        }

        private async Task<string> CreateMenuText(MenuEntry menuEntry)
        {
            // A null entry still yields an (empty) row text, so the option list keeps one row per
            // entry and the indices stay aligned with _menuEntries.
            if (menuEntry == null) return "";
            string localizedEntry = _localizationService.GetLocalizedString(menuEntry.LocalizationKey);
            return (await menuEntry.IsEnabled() ? CheckedValue : string.Empty) + localizedEntry;
        }

        private async Task<SettingsMenuRowItem> CreateSettingsMenuRowItem(MenuEntry menuEntry, StandardNodeTexts standardNodeTexts)
        {
            // A null entry becomes a blank row item, which keeps rows aligned with entry indices
            // as in CreateMenuText.
            if (menuEntry == null || standardNodeTexts == null) return new SettingsMenuRowItem();
            var checkedValue = (await menuEntry.IsEnabled() ? CheckedValue : string.Empty);
            return new SettingsMenuRowItem()
            {
                LocalizedValue = checkedValue + GetLocalizedString(menuEntry.LocalizationKey, standardNodeTexts),
                Description = menuEntry.HelperText != null
                    ? GetLocalizedString(menuEntry.HelperText, standardNodeTexts)
                    : string.Empty,
                IsEnabled = menuEntry.IsMenuRowItemEnabled,
                Image = GetImage(menuEntry.LocalizationKey),
            };
        }

        /// <summary>
        /// Exposes the flag raised while a sheet is open, so callers can check whether a selection
        /// is still pending.
        /// </summary>
        public bool IsSettingsMenuLocked() => _isSettingMenuLocked;

        /// <summary>
        /// Only the consent, new-chat and revert keys have icons; any other key gets an empty image
        /// name.
        /// </summary>
        private string GetImage(string localizationKey)
            => localizationKey switch
            {
                Consent => ConsentImage,
                NewChatTitle => NewChatImage,
                RevertChanges => RevertChangesImage,
                _ => string.Empty,
            };

        /// <summary>
        /// Those same three keys take their text from the supplied StandardNodeTexts. Any other
        /// key, helper texts included, goes through the localization service.
        /// </summary>
        private string GetLocalizedString(string localizationKey, StandardNodeTexts standardNodeTexts)
            => localizationKey switch
            {
                Consent => standardNodeTexts.Consent,
                NewChatTitle => standardNodeTexts.NewChatTitle,
                RevertChanges => standardNodeTexts.RevertChanges,
                _ => _localizationService.GetLocalizedString(localizationKey),
            };

        private void CreateSettingsMenu()
        {
            // With no options at all, not even the restart and consent entries are added, so both
            // sheets would show an empty list.
            if (_menuOptions == null || !_menuOptions.Any()) return;

            // Debug entries require an AddDebugEntries option. Only the first AddRevertEntry
            // option found is used.
            var hasDebugOption = _menuOptions.Any(x => x.MenuOption == MenuOption.AddDebugEntries);
            var revertOption = _menuOptions.FirstOrDefault(x => x.MenuOption == MenuOption.AddRevertEntry);

            // Call order fixes row order and therefore the index each selection maps to. Restart
            // is row 0, consent row 1, and revert, if configured, row 2.
            AddMenuItemWithCondition(MenuItem.RestartChat, true, true);
            AddMenuItemWithCondition(MenuItem.Consent, true, true);
            if (revertOption != null)
            {
                // A configured revert row is always present, but its enabled state and helper text
                // come from the option.
                AddMenuItemWithCondition(MenuItem.RevertChanges, true, revertOption.IsOptionEnabled, revertOption.HelperText);
            }
            // Each debug entry is both added and enabled only when hasDebugOption is true.
            AddMenuItemWithCondition(MenuItem.SwitchEnvironmentDevelopment, hasDebugOption, hasDebugOption);
            AddMenuItemWithCondition(MenuItem.ToggleMockHiConnection, hasDebugOption, hasDebugOption);
            AddMenuItemWithCondition(MenuItem.SwitchEnvironmentStaging, hasDebugOption, hasDebugOption);
            AddMenuItemWithCondition(MenuItem.SwitchEnvironmentProduction, hasDebugOption, hasDebugOption);
            AddMenuItemWithCondition(MenuItem.SessionId, hasDebugOption, hasDebugOption);
            AddMenuItemWithCondition(MenuItem.ResetUsageTracker, hasDebugOption, hasDebugOption);
        }

        /// <summary>
        /// shouldAdd decides whether the entry exists at all, while isMenuRowItemEnabled only sets
        /// whether its icon-sheet row is enabled.
        /// </summary>
        private void AddMenuItemWithCondition(MenuItem menuItem, bool shouldAdd, bool isMenuRowItemEnabled, string? helperText = null)
        {
            if (!shouldAdd) return;
            var menuEntry = _menuEntryFactory.Create(menuItem, helperText);
            menuEntry.IsMenuRowItemEnabled = isMenuRowItemEnabled;
            _menuEntries.Add(menuEntry);
        }

        private void LockSettingMenu()
        {
            _isSettingMenuLocked = true;
        }

        private void UnlockSettingsMenu()
        {
            _isSettingMenuLocked = false;
        }
    }
}
