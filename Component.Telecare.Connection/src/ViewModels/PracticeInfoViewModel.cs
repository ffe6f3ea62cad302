/*
 * Shows the hearing care professional and practice details passed in on navigation, and lets the
 * user either connect by serial number or skip the Telecare connection. OnNavigatedTo fills the
 * bound properties from the PracticeInfoModel parameter. ConnectToTelecare asks the factory for
 * the serial-number strategy and hands it to the entry point service. Skipping and the back button
 * both decline consent through the cancel service.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Telecare.Connection.Contracts;
using Component.Telecare.Connection.Models;
using Component.Telecare.Connection.Services.Interfaces;
using Microsoft.Extensions.Logging;

namespace Component.Telecare.Connection.ViewModels;

public partial class PracticeInfoViewModel : ObservableObject, INavigableTo, IBackButtonAware
{
    private readonly IEntryPointService _entryPointService;
    private readonly ISpecificServiceFactory _specificServiceFactory;
    private readonly ILogger<PracticeInfoViewModel> _logger;
    private readonly ICancelTelecareConnectionService _cancelTelecareConnectionService;

    [ObservableProperty]
    private string _hcpName;

    [ObservableProperty]
    private string _practiceName;

    [ObservableProperty]
    private string _practiceStreet;

    [ObservableProperty]
    private string _practiceCity;

    public PracticeInfoViewModel(IEntryPointService entryPointService, ISpecificServiceFactory specificServiceFactory, ILogger<PracticeInfoViewModel> logger, ICancelTelecareConnectionService cancelTelecareConnectionService)
    {
        _entryPointService = entryPointService;
        _specificServiceFactory = specificServiceFactory;
        _logger = logger;
        _cancelTelecareConnectionService = cancelTelecareConnectionService;
    }

    /// <summary>
    /// A new command is created on every read of the property; going back behaves exactly like
    /// skipping.
    /// </summary>
    public ICommand BackCommand => new AsyncRelayCommand(Back);

    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    public Task OnNavigatedTo(INavigationParameters parameters)
    {
        // Without that parameter, or when parameters is null, the properties keep their previous
        // values.
        if (parameters?.TryGetValue("PracticeInfoModel", out PracticeInfoModel practiceInfoModel) == true)
        {
            // FirstName and LastName are joined by a single space.
            HcpName = practiceInfoModel.FirstName + ' ' + practiceInfoModel.LastName;
            PracticeStreet = practiceInfoModel.Street;
            // Zip code and city, then a comma and the country code; for example, 12345,
            // Springfield and US give "12345 Springfield, US".
            PracticeCity = $"{practiceInfoModel.ZipCode} {practiceInfoModel.City}, {practiceInfoModel.CountryCode}";
            PracticeName = practiceInfoModel.PracticeName;
        }

        return Task.CompletedTask;
    }

    [RelayCommand]
    protected async Task SkipTelecareConnection()
    {
        await _cancelTelecareConnectionService.DeclineConsentAndNavigate();
    }

    [RelayCommand]
    protected async Task ConnectToTelecare()
    {
        var telecareConnectionStrategy = TelecareConnectionWay.ViaSerialNumber;
        // Failures from creating the strategy or starting the flow are only logged, and nothing is
        // shown to the user from here.
        try
        {
            var connectionStrategy = _specificServiceFactory.CreateStrategy(telecareConnectionStrategy);

            await _entryPointService.Start(connectionStrategy);
        }
        catch (Exception e)
        {
            _logger.LogError($"Telecare Connection Flow {telecareConnectionStrategy}; Exception when starting to connect: {e.Message}");
        }
    }

    private async Task Back()
    {
        await SkipTelecareConnection();
    }
}
