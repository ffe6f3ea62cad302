/*
 * Loads fit packet packages from the digital assistant manager when the page appears and exposes
 * them, with a loading flag, for binding. The flag starts true in the constructor. OnAppearing
 * replaces the collection only when the result is valid and clears the flag whether or not it was.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Wrapper.Model;

namespace Component.DigitalAssistant.ViewModel;

public partial class DigitalAssistantFitBitDataViewModel : BaseViewModel
{
    private readonly IDigitalAssistantManager _digitalAssistantManager;

    [ObservableProperty]
    private ObservableCollection<FitPacketPackageDto> _fitPacketPackages;

    [ObservableProperty]
    private bool _isLoadingData;

    public DigitalAssistantFitBitDataViewModel(IDigitalAssistantManager digitalAssistantManager)
    {
        _digitalAssistantManager = digitalAssistantManager;
        IsLoadingData = true;
    }

    public async void OnAppearing()
    {
        var data = await _digitalAssistantManager.GetDigitalAssistantFitPacketInformationAsync();
        if (data.IsValid)
        {
            // Assigning a new collection through the generated property raises a change
            // notification, so bound views pick up the whole list at once.
            FitPacketPackages = new ObservableCollection<FitPacketPackageDto>(data.Object.FitPackages);
        }
        IsLoadingData = false;
    }
}
