/*
 * Shows a hearing-care professional's profile, contact details and weekly opening hours, and opens
 * the dialer, mail, maps or a browser from them. When navigation passes an HcpInformation under
 * the "HcpInformation" key, OnNavigatedTo hands it to UpdateHcpDetails, which sets the bound
 * properties and rebuilds the opening-hours collection. Each day entry is built by parsing the day
 * key, localizing the day name and reformatting its slots to the device's 12- or 24-hour setting.
 * The entries are then sorted to start at the culture's first day of the week. The commands act
 * only on the properties set during that update.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Net;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Telecare.Chat.Models.HCPDetails;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Telecare.Core.Abstractions.Models;
using Microsoft.Maui.Devices;
using RENBEVIA.Foundation.Logger;
using OpeningHours = Component.Telecare.Chat.Models.HCPDetails.OpeningHours;

namespace Component.Telecare.Chat.ViewModels;

public partial class AudiologistInfoViewModel : ObservableObject, INavigableTo
{
    /// <summary>
    /// With this pattern, 14:30 becomes "02:30 PM" in English; the AM/PM designator comes from the
    /// thread's current culture, because ToString is called without one.
    /// </summary>
    private const string TwelveHourFormat = "hh:mm tt";
    private const string TwentyFourHourFormat = "HH:mm";
    private readonly IDateTimeHelper _dateTimeHelper;
    private readonly IDeviceInfo _deviceInfo;

    private readonly ILaunchUrlService _launchUrlService;
    private readonly ICultureInfoService _localizationManager;
    private readonly IPhoneCallService _phoneCallService;


    [ObservableProperty] private AudiologistImageAndNameViewModel _audiologistImageAndNameViewModel;
    [ObservableProperty] private ObservableCollection<OpeningHours> _audiologistOpeningHoursList;
    [ObservableProperty] private string _hcpEmailAddress;
    [ObservableProperty] private string _hcpPhoneNumber;
    [ObservableProperty] private string _hcpPracticeAddress;
    [ObservableProperty] private string _hcpQualification;
    [ObservableProperty] private string _hcpWebsite;

    public AudiologistInfoViewModel(
        IPhoneCallService phoneCallService,
        ICultureInfoService localizationManager,
        IDateTimeHelper dateTimeHelper,
        ILaunchUrlService launchUrlService,
        IDeviceInfo deviceInfo,
        AudiologistImageAndNameViewModel audiologistImageAndNameViewModel)
    {
        _phoneCallService = phoneCallService;
        _localizationManager = localizationManager;
        _dateTimeHelper = dateTimeHelper;
        _launchUrlService = launchUrlService;
        _deviceInfo = deviceInfo;
        // Sets the backing field, so no change notification is raised during construction.
        _audiologistImageAndNameViewModel = audiologistImageAndNameViewModel;
    }

    /// <summary>
    /// Nothing is loaded before arrival; all data comes in OnNavigatedTo.
    /// </summary>
    public Task OnNavigatingTo(INavigationParameters? parameters)
    {
        return Task.CompletedTask;
    }

    public Task OnNavigatedTo(INavigationParameters? parameters)
    {
        // If the parameters or the key are missing, the details already shown stay unchanged.
        if (parameters is not null &&
            parameters.TryGetValue("HcpInformation", out HcpInformation hcpInformation))
        {
            UpdateHcpDetails(hcpInformation);
        }

        return Task.CompletedTask;
    }

    [RelayCommand]
    private void CallHcp()
    {
        if (!string.IsNullOrWhiteSpace(HcpPhoneNumber))
        {
            _phoneCallService.LaunchDialer(HcpPhoneNumber);
        }
    }

    [RelayCommand]
    private void MailToHcp()
    {
        if (!string.IsNullOrWhiteSpace(HcpEmailAddress))
        {
            _launchUrlService.OpenUri("mailto:" + HcpEmailAddress);
        }
    }

    [RelayCommand]
    private void OpenMaps()
    {
        // Only Android and iOS get a maps link; on any other platform the command does nothing.
        // UrlEncode turns the address into query-safe text, for example "1 Main St" becomes
        // "1+Main+St".
        if (_deviceInfo.Platform == DevicePlatform.Android)
        {
            _launchUrlService.OpenUri("https://maps.google.com/?q=" +
                                      WebUtility.UrlEncode(HcpPracticeAddress));
        }
        else if (_deviceInfo.Platform == DevicePlatform.iOS)
        {
            _launchUrlService.OpenUri("https://maps.apple.com/?q=" +
                                      WebUtility.UrlEncode(HcpPracticeAddress));
        }
    }

    [RelayCommand]
    private void OpenHcpWebsite()
    {
        if (!string.IsNullOrWhiteSpace(HcpWebsite))
        {
            _launchUrlService.OpenUri(HcpWebsite);
        }
    }

    private void UpdateHcpDetails(HcpInformation? hcpInformation)
    {
        if (hcpInformation is not null)
        {
            AudiologistImageAndNameViewModel.Initialize(hcpInformation.HcpName, hcpInformation.ImageLink);
            HcpQualification = hcpInformation.TelecareQualication;
            HcpPhoneNumber = hcpInformation.PhoneNumber;
            HcpPracticeAddress = hcpInformation.PracticeAddress;
            HcpEmailAddress = hcpInformation.Email;
            HcpWebsite = hcpInformation.Website;
            // A new collection must exist before the fill step, which clears it and then adds to
            // it. If the hours are null or empty, the list stays empty.
            AudiologistOpeningHoursList = new ObservableCollection<OpeningHours>();
            InitializeAudiologistOpeningHoursList(hcpInformation.OpeningHours);
        }
    }

    private void InitializeAudiologistOpeningHoursList(Dictionary<string, List<Slot>>? openingHours)
    {
        // An early return leaves the empty collection created by UpdateHcpDetails in place.
        if (openingHours is null || openingHours.Count <= 0)
        {
            return;
        }

        List<OpeningHours> audiologistOpeningHours = new();
        CultureInfo currentCulture = _localizationManager.GetCurrentCulture();

        foreach (KeyValuePair<string, List<Slot>> openingHour in openingHours)
        {
            // Keys that are not day names give null and are skipped.
            DayOfWeek? dayOfWeek = GetDayOfWeek(openingHour.Key);
            if (dayOfWeek.HasValue)
            {
                // The last argument marks the entry for today, based on the device's local clock.
                OpeningHours openingHourForDay = new(dayOfWeek.Value,
                    GetCultureSpecificDayValue(dayOfWeek.Value, currentCulture).ToUpper(),
                    GetSlotInDeviceTimeFormat(openingHour, currentCulture).Value,
                    DateTime.Now.DayOfWeek == dayOfWeek.Value);
                audiologistOpeningHours.Add(openingHourForDay);
            }
        }

        AudiologistOpeningHoursList.Clear();
        DayOfWeek firstDayOfWeek = currentCulture.DateTimeFormat.FirstDayOfWeek;
        // The key counts days forward from the culture's first day. With Monday (1) as the first
        // day, Sunday (0) gives (0 - 1 + 7) % 7 = 6, so it sorts last. Adding 7 keeps the value
        // non-negative, because C#'s % keeps the sign of the left operand.
        foreach (OpeningHours openingHour in 
                 audiologistOpeningHours.OrderBy(x => (((int)x.Day - (int)firstDayOfWeek) + 7) % 7))
        {
            AudiologistOpeningHoursList.Add(openingHour);
        }
    }

    private KeyValuePair<string, List<Slot>> GetSlotInDeviceTimeFormat(KeyValuePair<string, List<Slot>> openingHour,
        CultureInfo cultureInfo)
    {
        bool is24HourSet = _dateTimeHelper.IsTimeTwentyFourHourFormat();
        List<Slot> updatedTimeSlot = new();
        // Ordinal ordering of zero-padded times sorts chronologically, so "09:00:00" comes before
        // "13:30:00". Slot objects are changed in place. If the same HcpInformation is passed
        // again, its strings are already in "HH:mm" form and no longer match "HH:mm:ss", so they
        // stay as they are.
        foreach (Slot slot in openingHour.Value.OrderBy(args => args.Opening, StringComparer.Ordinal))
        {
            try
            {
                // Both times must parse; otherwise the slot is kept with its original text and
                // neither value is changed.
                if (DateTime.TryParseExact(slot.Opening, "HH:mm:ss", cultureInfo, DateTimeStyles.None,
                        out DateTime openingDateTime) &&
                    DateTime.TryParseExact(slot.Closing, "HH:mm:ss", cultureInfo, DateTimeStyles.None,
                        out DateTime closingDateTime))
                {
                    slot.Opening = openingDateTime.ToString(is24HourSet ? TwentyFourHourFormat : TwelveHourFormat);
                    slot.Closing = closingDateTime.ToString(is24HourSet ? TwentyFourHourFormat : TwelveHourFormat);
                }

                updatedTimeSlot.Add(slot);
            }
            catch (Exception ex)
            {
                // A slot that throws is logged and left out of the returned list.
                RENBEVIA.Foundation.Logger.Log.Message("Exception at parsing opening hours.", ex.Message);
            }
        }

        return new KeyValuePair<string, List<Slot>>(openingHour.Key, updatedTimeSlot);
    }

    private static DayOfWeek? GetDayOfWeek(string dayString)
    {
        DayOfWeek? dayOfWeek = null;
        if (!string.IsNullOrWhiteSpace(dayString))
        {
            try
            {
                // Parsing ignores case, so "monday" gives Monday. A failed parse is logged and
                // returns null.
                dayOfWeek = (DayOfWeek?)Enum.Parse(typeof(DayOfWeek), dayString, true);
            }
            catch (Exception exception)
            {
                RENBEVIA.Foundation.Logger.Log.Exception(exception);
            }
        }

        return dayOfWeek;
    }

    private static string GetCultureSpecificDayValue(DayOfWeek dayOfWeek, CultureInfo cultureInfo)
    {
        // Culture names starting with "th" show the enum's English name instead, for example
        // "Monday", which the caller then uppercases to "MONDAY".
        if (cultureInfo.Name.StartsWith("th", StringComparison.CurrentCulture))
        {
            return dayOfWeek.ToString();
        }

        return cultureInfo.DateTimeFormat.GetDayName(dayOfWeek);
    }
}
