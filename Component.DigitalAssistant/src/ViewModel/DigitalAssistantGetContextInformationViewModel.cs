/*
 * Shows the digital assistant context information and streaming status of each hearing aid side as
 * a table of named rows, with one value column per side. FillPropertyNames runs once in the
 * constructor and builds every row from the properties of StreamingStatus and
 * DigitalAssistantContextInformationDto. Each read later fills the matching rows by name. Scalar
 * properties get one row each. Lists, dictionaries, level meters and audiogram values are expanded
 * into one row per element, named with a separator. A read goes left side, then right side, and is
 * timed with a shared stopwatch. The result is reported in ContextInformationText.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using Component.Command;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Component.DigitalAssistant.Configuration;
using Component.DigitalAssistant.Configuration.Fitting.MappedTypes;
using Component.DigitalAssistant.Models;
using Component.HearingAidConnection.Abstractions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.DigitalAssistant.ViewModel;

public partial class DigitalAssistantGetContextInformationViewModel : BaseViewModel
{
    private readonly IBleHearingSystemProvider _hearingSystemProvider;
    private readonly INavigationService _navigationService;
    public ICommand GetDigitalAssistantContextInformationCommand { get; set; }

    /// <summary>
    /// Restarted at the start of each read, so the reported time covers the left and right reads
    /// together.
    /// </summary>
    private readonly Stopwatch _stopwatch = new Stopwatch();
    /// <summary>
    /// Joins a property name to an element index or key to form a row name. For example, element 2
    /// of list property X becomes the row "X__2".
    /// </summary>
    private static readonly string _propertyNameSeparator = "__";

    /// <summary>
    /// One row per displayed value. FillPropertyNames fixes the row names; reads only set ValueLeft
    /// or ValueRight on rows that already exist.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<DisplayProperty> _properties;
    [ObservableProperty]
    private string _contextInformationText;
    [ObservableProperty]
    private bool _isFitpacketSupported;

    public DigitalAssistantGetContextInformationViewModel(IBleHearingSystemProvider hearingSystemProvider, 
        INavigationService navigationService)
    {
        _hearingSystemProvider = hearingSystemProvider;
        // The collection has to exist before FillPropertyNames adds rows to it.
        Properties = new ObservableCollection<DisplayProperty>();
        FillPropertyNames();
        // The command parameter is ignored. Each execution runs a full left and right read.
        GetDigitalAssistantContextInformationCommand = new AsyncCommand(_ => GetDigitalAssistantContextInformation());
        _navigationService = navigationService;
    }

    [RelayCommand]
    public void OnShowFitPacketData()
    {
        _navigationService.NavigateAsync(DigitalAssistantNavigationPaths.DA_FIT_BIT_DATA_PAGE);
    }

    /// <summary>
    /// The sides are awaited one after the other. If the left read throws, the exception is logged
    /// and the right side is not read. ContextInformationText is also left unchanged.
    /// </summary>
    public async Task GetDigitalAssistantContextInformation()
    {
        try
        {
            _stopwatch.Restart();
            await GetContextInformationAsync(Side.Left);
            await GetContextInformationAsync(Side.Right);
            _stopwatch.Stop();
            // Set only when both side reads finish. A side that was skipped or disconnected still
            // counts toward the elapsed time.
            ContextInformationText = $"Read context information in {_stopwatch.ElapsedMilliseconds} ms";
        }
        catch (Exception e)
        {
            Log.Exception(e);
        }
    }

    private async Task GetContextInformationAsync(Side side)
    {
        // A side the hearing system does not have is skipped silently. Its column keeps whatever
        // text it held before.
        if (_hearingSystemProvider.BleHearingSystem is not null &&
            _hearingSystemProvider.BleHearingSystem.HasSide(side))
        {
            // A present but unconnected side logs an error and returns before any device request,
            // so none of its rows are updated.
            if (_hearingSystemProvider.BleHearingSystem?.DeviceState()
                    .GetConnectionStatus(side) != ConnectionStatus.Connected)
            {
                Log.Error("Cannot get Digital Assistant Context Information as hearing aid is not connected",
                    _hearingSystemProvider?.BleHearingSystem.ToString(side));
                return;
            }
            // The side's current program id is read first because the context information request
            // is made for that program.
            var programId = await _hearingSystemProvider.BleHearingSystem.GetExtension<IProgramExtension>().GetAsync(side);
            var contextInformation = await _hearingSystemProvider.BleHearingSystem.DigitalAssistant()
                .GetContextInformationAsync(side, (int)programId, CancellationToken.None);
            var streamingStatus = await _hearingSystemProvider.BleHearingSystem.DigitalAssistant()
                .GetStreamingStatusAsync(side, CancellationToken.None);
            
            // The type tests here mirror those in FillPropertyNames branch for branch. Because of
            // that, the names built here match the rows created there. Properties of any other
            // type have no row and are skipped.
            foreach (PropertyInfo contextProperty in typeof(DigitalAssistantContextInformationDto).GetRuntimeProperties())
            {
                var propType = contextProperty.PropertyType;

                if (propType == typeof(uint) ||
                    propType == typeof(int) ||
                    propType == typeof(float) ||
                    propType == typeof(bool) ||
                    propType == typeof(Guid) ||
                    propType == typeof(string) ||
                    propType == typeof(EnumBrand) ||
                    propType == typeof(GainValue))
                {
                    // Rows are found by exact property name. The side decides which column is
                    // written, and a null value is shown as an empty string.
                    var displayProperty = Properties.FirstOrDefault(x => x.PropertyName.Equals(contextProperty.Name ?? ""));
                    var value = contextProperty.GetValue(contextInformation);
                    if (side == Side.Left)
                    {
                        displayProperty.ValueLeft = value is not null? value.ToString() : "";
                    }

                    if (side == Side.Right)
                    {
                        displayProperty.ValueRight = value is not null? value.ToString() : "";
                    }
                }
                else if (propType == typeof(List<GainValue>))
                {
                    // Element i of the list goes to the row "Name__i". These rows were created
                    // from the list length of a default-constructed DTO.
                    var list = (IList<GainValue>)contextProperty.GetValue(contextInformation);
                    for (var i = 0; i < list.Count; i++)
                    {
                        var displayProperty = Properties.FirstOrDefault(x => x.PropertyName.Equals($"{contextProperty.Name}{_propertyNameSeparator}{i}"));
                        var value = list.ElementAt(i);
                        if (side == Side.Left)
                        {
                            displayProperty.ValueLeft = value.ToString();
                        }

                        if (side == Side.Right)
                        {
                            displayProperty.ValueRight = value.ToString();
                        }
                    }
                }
                else if (propType == typeof(IDictionary<ClassBasedFrequencyBands, int>))
                {
                    // Each dictionary entry goes to the row named with its key's ToString, for
                    // example "Name__" followed by the band key, and shows the entry's int value.
                    foreach (var value in (IDictionary<ClassBasedFrequencyBands, int>)contextProperty.GetValue(contextInformation))
                    {
                        var displayProperty = Properties.FirstOrDefault(x => x.PropertyName.Equals($"{contextProperty.Name}{_propertyNameSeparator}{value.Key}"));
                        if (side == Side.Left)
                        {
                            displayProperty.ValueLeft = value.Value.ToString();
                        }

                        if (side == Side.Right)
                        {
                            displayProperty.ValueRight = value.Value.ToString();
                        }
                    }
                }
                else if (propType == typeof(FourBandLevelMeter))
                {
                    // The four band levels are expanded by key the same way as the dictionary
                    // above, one row per level.
                    foreach (var value in ((FourBandLevelMeter)contextProperty.GetValue(contextInformation)).FourBandLevels)
                    {
                        var displayProperty = Properties.FirstOrDefault(x => x.PropertyName.Equals($"{contextProperty.Name}{_propertyNameSeparator}{value.Key}"));
                        if (side == Side.Left)
                        {
                            displayProperty.ValueLeft = value.Value.ToString();
                        }

                        if (side == Side.Right)
                        {
                            displayProperty.ValueRight = value.Value.ToString();
                        }
                    }
                }
                else if (propType == typeof(AudiogramAirCondition))
                {
                    // The air conditioning values of the audiogram are expanded by key, one row
                    // per value.
                    foreach (var value in ((AudiogramAirCondition)contextProperty.GetValue(contextInformation)).AirConditioningValues)
                    {
                        var displayProperty = Properties.FirstOrDefault(x => x.PropertyName.Equals($"{contextProperty.Name}{_propertyNameSeparator}{value.Key}"));
                        if (side == Side.Left)
                        {
                            displayProperty.ValueLeft = value.Value.ToString();
                        }

                        if (side == Side.Right)
                        {
                            displayProperty.ValueRight = value.Value.ToString();
                        }
                    }
                }
            }
            
            // Every StreamingStatus property has its own row regardless of type, so this loop
            // needs no type tests. Each value is shown through ToString, or as empty when null.
            foreach (PropertyInfo streamingProperty in typeof(StreamingStatus).GetRuntimeProperties())
            {
                var displayProperty = Properties.FirstOrDefault(x => x.PropertyName.Equals(streamingProperty.Name ?? ""));
                var value = streamingProperty.GetValue(streamingStatus);
                if (side == Side.Left)
                {
                    displayProperty.ValueLeft = value is not null? value.ToString() : "";
                }

                if (side == Side.Right)
                {
                    displayProperty.ValueRight = value is not null? value.ToString() : "";
                }
            }
        }
    }

    /// <summary>
    /// Builds the full row list once, with the streaming status rows first and the context
    /// information rows after them. Expanded properties are read from a default-constructed DTO. So
    /// the number of rows for a list or dictionary is whatever that instance's constructor puts in
    /// it.
    /// </summary>
    private void FillPropertyNames()
    {
        // The instance is only used to learn the shape of the collection-valued properties; its
        // values are never displayed.
        var contextInformation = new DigitalAssistantContextInformationDto();
        var contextProperties = typeof(DigitalAssistantContextInformationDto).GetRuntimeProperties();

        // StreamingStatus properties are added without a type filter, matching the unfiltered loop
        // in GetContextInformationAsync.
        foreach (PropertyInfo streamingProperty in typeof(StreamingStatus).GetRuntimeProperties())
        {
            DisplayProperty displayProperty = new()
            {
                PropertyName = streamingProperty.Name
            };
            Properties.Add(displayProperty);
        }
        
        foreach (PropertyInfo contextProperty in contextProperties)
        {
            var propType = contextProperty.PropertyType;

            // Scalar types, including EnumBrand and GainValue, get a single row named after the
            // property.
            if (propType == typeof(uint) ||
                propType == typeof(int) ||
                propType == typeof(float) ||
                propType == typeof(bool) ||
                propType == typeof(Guid) ||
                propType == typeof(string) ||
                propType == typeof(EnumBrand) ||
                propType == typeof(GainValue))
            {
                DisplayProperty displayProperty = new()
                {
                    PropertyName = contextProperty.Name
                };
                Properties.Add(displayProperty);
            }
            else if (propType == typeof(List<GainValue>))
            {
                // Row names "Name__0" to "Name__(n-1)" follow the default list length n. For a
                // default list of 3, that gives "Name__0", "Name__1" and "Name__2".
                var list = (IList<GainValue>)contextProperty.GetValue(contextInformation);
                for (var i = 0; i < list.Count(); i++)
                {
                    DisplayProperty displayProperty = new()
                    {
                        PropertyName = $"{contextProperty.Name}{_propertyNameSeparator}{i}"
                    };
                    Properties.Add(displayProperty);
                }
            }
            else if (propType == typeof(IDictionary<ClassBasedFrequencyBands, int>))
            {
                // One row per key present in the default dictionary, named with the key's
                // ToString.
                foreach (var value in (IDictionary<ClassBasedFrequencyBands, int>)contextProperty.GetValue(contextInformation))
                {
                    DisplayProperty displayProperty = new()
                    {
                        PropertyName = $"{contextProperty.Name}{_propertyNameSeparator}{value.Key}"
                    };
                    Properties.Add(displayProperty);
                }
            }
            else if (propType == typeof(FourBandLevelMeter))
            {
                // One row per key of the default four band level meter.
                foreach (var value in ((FourBandLevelMeter)contextProperty.GetValue(contextInformation)).FourBandLevels)
                {
                    DisplayProperty displayProperty = new()
                    {
                        PropertyName = $"{contextProperty.Name}{_propertyNameSeparator}{value.Key}"
                    };
                    Properties.Add(displayProperty);
                }
            }
            else if (propType == typeof(AudiogramAirCondition))
            {
                // One row per key of the default audiogram's air conditioning values.
                foreach (var value in ((AudiogramAirCondition)contextProperty.GetValue(contextInformation)).AirConditioningValues)
                {
                    DisplayProperty displayProperty = new()
                    {
                        PropertyName = $"{contextProperty.Name}{_propertyNameSeparator}{value.Key}"
                    };

                    Properties.Add(displayProperty);
                }
            }
        }
    }
}
