using Component.Consent.Abstraction.Models;

namespace Component.Consent.Maui.Views.Components;

/// <summary>
/// Picks one of <see cref="Countries"/> by its English name into <see cref="SelectedCountry"/>.
/// </summary>
public class CountryPickerView : ContentView
{
    /// <summary>
    /// Bindable property of <see cref="Countries"/>.
    /// </summary>
    public static readonly BindableProperty CountriesProperty =
        BindableProperty.Create(nameof(Countries), typeof(IEnumerable<IsoCountry>), typeof(CountryPickerView), null);

    /// <summary>
    /// Bindable property of <see cref="SelectedCountry"/>.
    /// </summary>
    public static readonly BindableProperty SelectedCountryProperty =
        BindableProperty.Create(nameof(SelectedCountry), typeof(IsoCountry), typeof(CountryPickerView), null, BindingMode.TwoWay);

    /// <summary>
    /// Initializes a new instance of the <see cref="CountryPickerView"/> class.
    /// </summary>
    public CountryPickerView()
    {
        var picker = new Picker { ItemDisplayBinding = new Binding(nameof(IsoCountry.EnglishShortName)) };
        picker.SetBinding(Picker.ItemsSourceProperty, new Binding(nameof(Countries), source: this));
        picker.SetBinding(Picker.SelectedItemProperty, new Binding(nameof(SelectedCountry), BindingMode.TwoWay, source: this));
        Content = picker;
    }

    /// <summary>
    /// The countries offered.
    /// </summary>
    public IEnumerable<IsoCountry> Countries
    {
        get => (IEnumerable<IsoCountry>)GetValue(CountriesProperty);
        set => SetValue(CountriesProperty, value);
    }

    /// <summary>
    /// The country picked.
    /// </summary>
    public IsoCountry SelectedCountry
    {
        get => (IsoCountry)GetValue(SelectedCountryProperty);
        set => SetValue(SelectedCountryProperty, value);
    }
}
