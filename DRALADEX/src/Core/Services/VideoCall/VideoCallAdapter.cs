using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.VideoCall;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Telecare.Core.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using RENBEVIA.Foundation.TaskExtension;
using ContractsPairingType = Component.Contracts.Models.PairingType;
using PairingType = Component.AudioVideoCall.Core.Models.PairingType;

namespace DRALADEX.Core.Services.VideoCall;

/// <summary>
/// Gives the call component what the app knows: the Telecare token and backend, the hearing-care
/// professional, the texts, the Bluetooth hearing aids and the app's dialogs.
/// </summary>
public class VideoCallAdapter : IVideoCallAdapter
{
    private const string TelecareScope = "Telecare";

    private readonly IAuthenticationService _authenticationService;
    private readonly IBackendUrlService _backendUrlService;
    private readonly IAudiologistRepository _audiologistRepository;
    private readonly ILocalizationService _localizationService;
    private readonly IPairingTypeService _pairingTypeService;
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly IDialogService _dialogService;
    private bool _isDialogBoxShown;

    /// <summary>
    /// Uses the app's services.
    /// </summary>
    public VideoCallAdapter(IAuthenticationService authenticationService, IBackendUrlService backendUrlService,
        IAudiologistRepository audiologistRepository, ILocalizationService localizationService,
        IPairingTypeService pairingTypeService, IHearingSystemProvider hearingSystemProvider, IDialogService dialogService)
    {
        _authenticationService = authenticationService;
        _backendUrlService = backendUrlService;
        _audiologistRepository = audiologistRepository;
        _localizationService = localizationService;
        _pairingTypeService = pairingTypeService;
        _hearingSystemProvider = hearingSystemProvider;
        _dialogService = dialogService;
    }

    /// <summary>
    /// The Telecare token.
    /// </summary>
    public async Task<string> GetAuthTokenAsync() => (await _authenticationService.GetToken(TelecareScope)).Token;

    /// <summary>
    /// The Telecare backend of the configured environment.
    /// </summary>
    public string GetVideoCallBaseUrl() => _backendUrlService.BaseUri;

    /// <summary>
    /// The name and picture of the wearer's hearing-care professional.
    /// </summary>
    public async Task<HcpDetails> GetHcpDetailsAsync()
    {
        var hcpInformation = (await _audiologistRepository.GetAsync()).HcpInformation;
        return new HcpDetails { Name = hcpInformation?.HcpName, ImageEndpoint = hcpInformation?.ImageLink };
    }

    /// <summary>
    /// The text of the key, with the arguments put into its placeholders.
    /// </summary>
    public string GetLocalizedString(string localizationKey, params string[] args)
    {
        return _localizationService.GetLocalizedString(localizationKey, args);
    }

    /// <summary>
    /// Telecare with Bluetooth hearing aids, and which sides they have.
    /// </summary>
    public VideoCallBleModel GetVideoCallBleModel()
    {
        if (_hearingSystemProvider.BleHearingSystem is null || _pairingTypeService.GetPairingType() != ContractsPairingType.Telecare)
        {
            return new VideoCallBleModel(PairingType.Other, SideType.None);
        }

        var sideType = (_hearingSystemProvider.HasSide(Side.Left), _hearingSystemProvider.HasSide(Side.Right)) switch
        {
            (true, true) => SideType.Both,
            (true, false) => SideType.Left,
            (false, true) => SideType.Right,
            _ => SideType.None
        };
        return new VideoCallBleModel(PairingType.TelecareBle, sideType);
    }

    /// <summary>
    /// Shows the dialog; with no cancel text it has only the accept button. The accept callback
    /// runs when the user accepts.
    /// </summary>
    public void ShowDialogBox(string title, string message, string accept, string cancel = "", Action acceptCallback = null)
    {
        var builder = _dialogService.CreateDialog()
            .WithTitle(title)
            .WithMessage(message)
            .WithConfirmButtonText(accept);
        builder = string.IsNullOrEmpty(cancel)
            ? builder.WithPopup(PopupType.OneButton)
            : builder.WithPopup(PopupType.TwoButtons).WithCancelButtonText(cancel);
        ShowDialogAsync(builder.Build(), acceptCallback).AsFireAndForget();
    }

    /// <summary>
    /// Whether a dialog of this adapter is open.
    /// </summary>
    public bool IsDialogBoxShown() => _isDialogBoxShown;

    /// <summary>
    /// Closes the open dialog.
    /// </summary>
    public void CloseDialogBox()
    {
        _dialogService.CancelCurrentDialog().AsFireAndForget();
    }

    private async Task ShowDialogAsync(Component.Telecare.Core.Abstractions.Models.Dialog dialog, Action acceptCallback)
    {
        _isDialogBoxShown = true;
        bool accepted;
        try
        {
            accepted = await _dialogService.ShowDialog(dialog);
        }
        finally
        {
            _isDialogBoxShown = false;
        }

        if (accepted)
        {
            acceptCallback?.Invoke();
        }
    }
}
