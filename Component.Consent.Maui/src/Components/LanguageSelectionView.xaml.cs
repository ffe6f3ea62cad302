using CommunityToolkit.Mvvm.Input;
using Component.Consent.Abstraction.Services;
using Component.Consent.ViewModels;
using Component.Consent.Extensions;
using Component.Consent.ViewModels.DataCollection;
using Component.Consent.Util;
using Component.Contracts;
using Component.Contracts.Models;
using Mopups.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Component.Consent.Maui.Views;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;


namespace Component.Consent.Maui.Views.Components;

[ExcludeFromCodeCoverage]
public partial class LanguageSelectionView : ContentView
{
	#region Fields
	private bool isLanguageTapped = false;
	private TapGestureRecognizer tapGestureRecognizer;
	internal Grid LanguageViewStack => LanguageViewGridLayout;
	#endregion

	#region Properties

	/// <summary>
	/// Provides Bindable Property for <see cref="SelectedCulture"/> property.
	/// </summary>
	public static readonly BindableProperty SelectedCultureProperty =
		BindableProperty.Create(nameof(SelectedCulture), typeof(CultureInfo), typeof(LanguageSelectionView),
			Thread.CurrentThread.CurrentCulture, propertyChanged:null, defaultBindingMode: BindingMode.TwoWay);

	/// <summary>
	/// Gets or sets the currently selected <see cref="CultureInfo"/> object from the picker.
	/// This is a bindable property.
	/// </summary>
	public CultureInfo SelectedCulture
	{
		get => (CultureInfo)GetValue(SelectedCultureProperty);
		set => SetValue(SelectedCultureProperty, value);
	}

	/// <summary>
	/// Bindable Property for <see cref="Languages"/> property.
	/// </summary>
	public static readonly BindableProperty LanguagesProperty =
		BindableProperty.Create(nameof(Languages), typeof(IEnumerable<CultureInfo>), typeof(LanguageSelectionView), null, BindingMode.OneWay, propertyChanged: null);

	/// <summary>
	/// Gets or sets the list of <see cref="CultureInfo"/> objects offered for selection.
	/// This is a Bindable property.
	/// </summary>
	public IEnumerable<CultureInfo> Languages
	{
		get => (IEnumerable<CultureInfo>)GetValue(LanguagesProperty);
		set => SetValue(LanguagesProperty, value);
	}
	#endregion
	#region Constructor
	/// <summary>
	/// Initializes a new instance of the <see cref="LanguageSelectionView"/> class.
	/// </summary>
	public LanguageSelectionView()
	{
		InitializeComponent();
		SetupTapGestureRecognizers();
		if (SelectedCulture != null)
		{
			// Runs only when a culture is present, which the default from the thread culture
			// normally gives; errors are handled by the fire-and-forget helper rather than the
			// constructor.
			CheckSelectedLanguage().FireAndForgetSafeAsync();
		}
	}

    #endregion

	#region EventHandler
	/// <summary>
	/// Handles the tap on the language view and opens the language search popup.
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The e.</param>
	private void TapGestureRecognizer_Tapped(object? sender, EventArgs e)
	{
		// Guards against opening a second popup on repeated taps; cleared only when a popup is
		// popped.
		if (!isLanguageTapped)
		{
			isLanguageTapped = true;
			var popupNavigation = Startup.ServiceProvider.GetService<IPopupNavigationService>();
			var searchPopup = Startup.ServiceProvider.GetService<LanguageSearchViewModel>();			
			// Languages and FilteredLanguages start as the same collection, so removing the
			// current language below also removes it from Languages. A null Languages gives an
			// empty list.
			searchPopup.Languages = searchPopup.FilteredLanguages = new ObservableCollection<CultureInfo>(Languages ?? Enumerable.Empty<CultureInfo>());
			// A culture whose English name equals its two-letter code has no display data of its
			// own, so it is swapped for an operational language matching the thread culture,
			// falling back to "en".
			if (SelectedCulture?.EnglishName == SelectedCulture?.TwoLetterISOLanguageName)
			{
				SelectedCulture = LanguageUtil.OperationalLanguages.FirstOrDefault(x => x.TwoLetterISOLanguageName == Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);
				if (SelectedCulture == null)
				{
					SelectedCulture = LanguageUtil.OperationalLanguages.FirstOrDefault(x => x.TwoLetterISOLanguageName == "en");
				}
			}
			if (SelectedCulture != null)
			{
				searchPopup.NativeLangauge = SelectedCulture.NativeName;
				searchPopup.EnglishLangauge = SelectedCulture.EnglishName;
				// The current language is shown apart in the popup, so it is matched by native
				// name and dropped from the list; Remove with null does nothing when it is absent.
				var currentSelected = searchPopup.FilteredLanguages.FirstOrDefault(x => x.NativeName == SelectedCulture.NativeName);
				searchPopup.FilteredLanguages.Remove(currentSelected);
			}
			// This handler is added on every tap and never removed, so a view model instance
			// returned again would raise it once per earlier tap.
			searchPopup.PropertyChanged += SearchViewModel_PropertyChanged;
			popupNavigation.ShowPopupAsync(ViewPaths.LangaugeSearch, searchPopup, true).FireAndForgetSafeAsync();
			// Unsubscribing before subscribing keeps a single handler on the shared navigation
			// service across repeated taps.
			popupNavigation.Popped -= OnLanguagePopup_Popped;
			popupNavigation.Popped += OnLanguagePopup_Popped;
		}
	}

	/// <summary>
	/// Handles the PropertyChanged Event of the SearchViewModel control.
	/// </summary>
	private void SearchViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (sender is LanguageSearchViewModel searchViewModel && e.PropertyName == nameof(searchViewModel.SelectedLanguage))
		{
			// Writing the two-way property passes the choice back to the host; the label is set
			// directly as well.
			SelectedCulture = searchViewModel.SelectedLanguage;
			LanguageNameLabel.Text = SelectedCulture.NativeName;
		}
	}

	/// <summary>
	/// Called when [language popup popped].
	/// </summary>
	private void OnLanguagePopup_Popped(object? sender, PopupNavigationEventArgs e)
	{
		isLanguageTapped = false;
	}

	/// <summary>
	/// Checks the selected language.
	/// </summary>
	private async Task CheckSelectedLanguage()
	{
		var element = Startup.ServiceProvider.GetService<IConsentTextService>();
		SelectedCulture = await element.GetUserSelectedCulture();
		// Assumes the service returns a culture; a null result would throw here.
		LanguageNameLabel.Text = SelectedCulture.NativeName;
	}

	/// <summary>
	/// Setting up TapGestureRecognizers.
	/// </summary>
	private void SetupTapGestureRecognizers()
	{
		tapGestureRecognizer = new TapGestureRecognizer();
		// Removing first keeps one handler if this setup runs again.
		tapGestureRecognizer.Tapped -= TapGestureRecognizer_Tapped;
		tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
		// Clearing leaves this recognizer as the only gesture on the view.
		LanguageContentView.GestureRecognizers.Clear();
		LanguageContentView.GestureRecognizers.Add(tapGestureRecognizer);
	}
	#endregion
}
