/*
 * Fills in a Dialog through chained calls. The builder derives from Dialog, so every With method
 * writes directly onto the object that Build returns. Build makes no copy, so calls made after
 * Build still change that same dialog. The Localized variants resolve a key and optional format
 * arguments through the localization service, then delegate to the matching plain setter.
 */
using Component.Contracts;

namespace DRALADEX.Sidebar.Models.Builders;

public class DialogBuilder : Dialog
{
    private readonly ILocalizationService _localizationService;

    public DialogBuilder(ILocalizationService localizationService)
    {
        _localizationService = localizationService;
    }

    /// <summary>
    /// args is forwarded to the localization service along with the key. When no arguments are
    /// given, an empty array is passed rather than null.
    /// </summary>
    public DialogBuilder WithLocalizedMessage(string key, params string[] args)
    {
        var localizedMessage = _localizationService.GetLocalizedString(key, args);
        return WithMessage(localizedMessage);
    }

    public DialogBuilder WithMessage(string message)
    {
        Message = message;
        return this;
    }

    public DialogBuilder WithLocalizedTitle(string key, params string[] args)
    {
        var localizedTitle = _localizationService.GetLocalizedString(key, args);
        return WithTitle(localizedTitle);
    }

    public DialogBuilder WithVerticalLayout(bool isVerticalLayout = true)
    {
        IsVerticalLayout = isVerticalLayout;
        return this;
    }

    public DialogBuilder WithTitle(string title)
    {
        Title = title;
        return this;
    }

    public DialogBuilder WithIconName(string iconName)
    {
        IconName = iconName;
        return this;
    }

    public DialogBuilder WithLocalizedConfirmButtonText(string key, params string[] args)
    {
        var localizedConfirmButtonText = _localizationService.GetLocalizedString(key, args);
        return WithConfirmButtonText(localizedConfirmButtonText);
    }

    public DialogBuilder WithConfirmButtonText(string confirmButtonText)
    {
        ConfirmButtonText = confirmButtonText;
        return this;
    }

    public DialogBuilder WithLocalizedCancelButtonText(string key, params string[] args)
    {
        var localizedCancelButtonText = _localizationService.GetLocalizedString(key, args);
        return WithCancelButtonText(localizedCancelButtonText);
    }

    public DialogBuilder WithCancelButtonText(string cancelButtonText)
    {
        CancelButtonText = cancelButtonText;
        return this;
    }

    public DialogBuilder WithConfirmAction(Action confirmAction)
    {
        ConfirmAction = confirmAction;
        return this;
    }

    public DialogBuilder WithCancelAction(Action cancelAction)
    {
        CancelAction = cancelAction;
        return this;
    }

    /// <summary>
    /// Returns the builder itself, typed as Dialog, so callers such as BluetoothSwitchPopUpManager
    /// can end the chain with a Dialog value.
    /// </summary>
    public Dialog Build()
    {
        return(this);
    }
}
