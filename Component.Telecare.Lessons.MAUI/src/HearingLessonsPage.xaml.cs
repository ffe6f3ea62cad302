/*
 * Builds the hearing-lessons page entirely in code. It has a lessons area (welcome text beside a
 * circular progress chart, a horizontal row of group tabs, and a lesson list with a description
 * header) and a disabled-message area, both in one root grid. Their visibility follows
 * LessonsEnabled and its inverse. All bindings resolve against the view model given to the
 * constructor. The item templates bind their tap commands through the page, so taps reach the view
 * model rather than the row's own item.
 */
using Component.Telecare.Lessons.MAUI.Charts;
using Component.Telecare.Lessons.MAUI.Converters;
using Component.Telecare.Lessons.MAUI.Extensions;
using Component.Telecare.Lessons.Models;
using Component.Telecare.Lessons.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Graphics;

namespace Component.Telecare.Lessons.MAUI.Views;

#nullable disable
[global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
[global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views/HearingLessonsPage.xaml")]
public partial class HearingLessonsPage : ContentPage
{
    private CollectionView HearingLessonsListView;

	public HearingLessonsPage(HearingLessonsViewModel hearingLessonsViewModel)
    {
        InitializeComponent();
        // Bindings created in InitializeComponent start resolving once this context is assigned.
        BindingContext = hearingLessonsViewModel;
    }

    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("HearingLessonsListView")]
    private void InitializeComponent()
    {
        var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
        NameScope.SetNameScope(this, nameScope);

        Resources = new ResourceDictionary();
        Resources.Add("InvertBooleanConverter", new InvertBooleanConverter());

        Title = (string)Translate(LocalizationKeys.HearingLessonsTitle, this, Microsoft.Maui.Controls.Page.TitleProperty);
        Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this, true);
        Microsoft.Maui.Controls.NavigationPage.SetBackButtonTitle(this, "");
        SetDynamicResource(VisualElement.BackgroundColorProperty, "Lessons.HearingLessonsPageBackgroundColor");

        var rootGrid = new Grid();
        rootGrid.BackgroundColor = Colors.Transparent;

        var lessonsGrid = new Grid();
        lessonsGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("LessonsEnabled"));
        lessonsGrid.RowSpacing = 0;
        lessonsGrid.RowDefinitions = new RowDefinitionCollection {
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Star }
        };

        var topSeparator = new BoxView();
        Grid.SetRow(topSeparator, 0);
        topSeparator.Margin = new Thickness(0, 10, 0, 0);
        topSeparator.HeightRequest = 1.2;
        topSeparator.SetDynamicResource(BoxView.ColorProperty, "Lessons.HearingLessonsItemsSeparatorColor");
        lessonsGrid.Children.Add(topSeparator);

        var progressGrid = new Grid();
        Grid.SetRow(progressGrid, 1);
        progressGrid.Padding = new Thickness(10, 8);
        progressGrid.HeightRequest = 150;
        progressGrid.ColumnSpacing = 10;
        progressGrid.RowSpacing = 0;
        progressGrid.ColumnDefinitions = new ColumnDefinitionCollection {
            new ColumnDefinition { Width = new GridLength(200) },
            new ColumnDefinition { Width = GridLength.Star }
        };
        progressGrid.RowDefinitions = new RowDefinitionCollection {
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Star }
        };

        var welcomeProgressLabel = new Label();
        Grid.SetRow(welcomeProgressLabel, 0);
        Grid.SetColumn(welcomeProgressLabel, 0);
        welcomeProgressLabel.Padding = new Thickness(0, 5);
        welcomeProgressLabel.FontSize = 22;
        welcomeProgressLabel.HorizontalTextAlignment = TextAlignment.Start;
        welcomeProgressLabel.SetValue(Label.TextProperty, Translate(LocalizationKeys.HearingLessonsWelcomeProgress, welcomeProgressLabel, Label.TextProperty));
        welcomeProgressLabel.SetDynamicResource(Label.TextColorProperty, "Lessons.HearingLessonsWelcomeProgressContentColor");
        welcomeProgressLabel.VerticalTextAlignment = TextAlignment.Start;
        progressGrid.Children.Add(welcomeProgressLabel);

        var welcomeSpiritLabel = new Label();
        Grid.SetRow(welcomeSpiritLabel, 1);
        Grid.SetColumn(welcomeSpiritLabel, 0);
        welcomeSpiritLabel.FontSize = 22;
        welcomeSpiritLabel.HorizontalTextAlignment = TextAlignment.Start;
        welcomeSpiritLabel.SetValue(Label.TextProperty, Translate(LocalizationKeys.HearingLessonsWelcomeSpirit, welcomeSpiritLabel, Label.TextProperty));
        welcomeSpiritLabel.SetDynamicResource(Label.TextColorProperty, "Lessons.HearingLessonsWelcomeSpiritContentColor");
        welcomeSpiritLabel.VerticalTextAlignment = TextAlignment.Start;
        progressGrid.Children.Add(welcomeSpiritLabel);

        var progressChart = new CircularProgressChartView();
        Grid.SetColumn(progressChart, 1);
        Grid.SetRowSpan(progressChart, 2);
        Grid.SetRow(progressChart, 0);
        progressChart.SetBinding(CircularProgressChartView.CurrentProgressProperty, new Binding("CircularProgressChartViewModel.CurrentProgress"));
        progressChart.SetDynamicResource(CircularProgressChartView.ChartBackgroundColorProperty, "Lessons.HearingLessonsProgressBarUnfinishedColor");
        progressChart.SetDynamicResource(CircularProgressChartView.EntryColorProperty, "Lessons.HearingLessonsProgressBarColor");
        progressChart.SetBinding(CircularProgressChartView.ChartLineSizeProperty, new Binding("CircularProgressChartViewModel.ChartLineSize"));
        progressChart.SetBinding(CircularProgressChartView.InvalidateCommandProperty, new Binding("CircularProgressChartViewModel.InvalidateCommand"));
        progressChart.SetDynamicResource(CircularProgressChartView.TextColorProperty, "Lessons.HearingLessonsProgressTextColor");
        progressChart.VerticalOptions = LayoutOptions.Fill;
        progressGrid.Children.Add(progressChart);
        lessonsGrid.Children.Add(progressGrid);

        var tabsBorder = new Border();
        Grid.SetRow(tabsBorder, 2);
        tabsBorder.StrokeThickness = 0;
        tabsBorder.Margin = new Thickness(-5, -3, -5, -5);
        tabsBorder.HeightRequest = 80;
        tabsBorder.HorizontalOptions = LayoutOptions.FillAndExpand;
        tabsBorder.SetDynamicResource(VisualElement.ShadowProperty, "Telecare.Lessons.PrimaryShadow");

        var tabsGrid = new Grid();
        tabsGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "Lessons.HearingLessonsTabsBackgroundColor");
        tabsGrid.Margin = new Thickness(5);
        tabsGrid.HorizontalOptions = LayoutOptions.Fill;
        tabsGrid.VerticalOptions = LayoutOptions.Fill;

        var lessonGroupsView = new CollectionView();
        lessonGroupsView.VerticalOptions = LayoutOptions.Fill;
        lessonGroupsView.HorizontalOptions = LayoutOptions.Center;
        lessonGroupsView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("HearingLessonGroups"));
        lessonGroupsView.ItemsLayout = (IItemsLayout)new ItemsLayoutTypeConverter().ConvertFromInvariantString("HorizontalGrid");
        lessonGroupsView.ItemTemplate = new DataTemplate(LoadLessonGroupTemplate);
        tabsGrid.Children.Add(lessonGroupsView);
        tabsBorder.Content = tabsGrid;
        lessonsGrid.Children.Add(tabsBorder);

        var lessonsListView = new CollectionView();
        ((INameScope)nameScope).RegisterName("HearingLessonsListView", lessonsListView);
        if (lessonsListView.StyleId is null)
        {
            lessonsListView.StyleId = "HearingLessonsListView";
        }
        HearingLessonsListView = lessonsListView;
        Grid.SetRow(HearingLessonsListView, 3);
        HearingLessonsListView.Margin = new Thickness(0, 10, 0, 0);
        HearingLessonsListView.AutomationId = "TA-HearingLessonsListItem";
        HearingLessonsListView.BackgroundColor = Colors.Transparent;
        HearingLessonsListView.HorizontalOptions = LayoutOptions.FillAndExpand;
        HearingLessonsListView.SelectionMode = SelectionMode.None;
        HearingLessonsListView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("CurrentHearingLessons"));
        HearingLessonsListView.VerticalOptions = LayoutOptions.FillAndExpand;

        var listHeader = new StackLayout();
        listHeader.Padding = new Thickness(0);

        var descriptionLayout = new StackLayout();
        descriptionLayout.Padding = new Thickness(10);
        descriptionLayout.Margin = new Thickness(20, 0);

        var descriptionLabel = new Label();
        descriptionLabel.FontSize = 22;
        descriptionLabel.HorizontalTextAlignment = TextAlignment.Start;
        descriptionLabel.SetBinding(Label.TextProperty, new Binding("CurrentHearingLessonGroup.Description"));
        descriptionLabel.SetDynamicResource(Label.TextColorProperty, "Lessons.HearingLessonsPageDescriptionColor");
        descriptionLayout.Children.Add(descriptionLabel);

        var subDescriptionLabel = new Label();
        subDescriptionLabel.FontSize = 18;
        subDescriptionLabel.HorizontalTextAlignment = TextAlignment.Start;
        subDescriptionLabel.SetBinding(Label.TextProperty, new Binding("CurrentHearingLessonGroup.SubDescription"));
        subDescriptionLabel.SetDynamicResource(Label.TextColorProperty, "Lessons.HearingLessonsPageSubDescriptionColor");
        descriptionLayout.Children.Add(subDescriptionLabel);
        listHeader.Children.Add(descriptionLayout);

        var separatorLayout = new StackLayout();
        separatorLayout.Padding = new Thickness(0);

        var headerSeparator = new BoxView();
        headerSeparator.Margin = new Thickness(0, 10, 0, 0);
        headerSeparator.HeightRequest = 0.5;
        headerSeparator.SetDynamicResource(BoxView.ColorProperty, "Lessons.HearingLessonsItemsSeparatorColor");
        separatorLayout.Children.Add(headerSeparator);
        listHeader.Children.Add(separatorLayout);

        HearingLessonsListView.Header = listHeader;
        HearingLessonsListView.ItemTemplate = new DataTemplate(LoadHearingLessonTemplate);
        lessonsGrid.Children.Add(HearingLessonsListView);
        rootGrid.Children.Add(lessonsGrid);

        var disabledGrid = new Grid();
        disabledGrid.Margin = new Thickness(20, 30);
        disabledGrid.Padding = new Thickness(20);
        disabledGrid.HorizontalOptions = LayoutOptions.Center;
        disabledGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("LessonsEnabled", converter: (IValueConverter)Resources["InvertBooleanConverter"])
        {
            TargetNullValue = "False",
            FallbackValue = "False"
        });
        disabledGrid.VerticalOptions = LayoutOptions.Center;
        disabledGrid.RowDefinitions = new RowDefinitionCollection {
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Star }
        };

        var warningImage = new Image();
        Grid.SetRow(warningImage, 0);
        warningImage.Aspect = Aspect.AspectFit;
        warningImage.Source = ImageSource.FromFile("Connexx_warning.png");
        disabledGrid.Children.Add(warningImage);

        var disabledMessageLabel = new Label();
        Grid.SetRow(disabledMessageLabel, 1);
        disabledMessageLabel.Padding = new Thickness(0, 20);
        disabledMessageLabel.FontAttributes = FontAttributes.Bold;
        disabledMessageLabel.FontSize = 20;
        disabledMessageLabel.HorizontalOptions = LayoutOptions.Center;
        disabledMessageLabel.HorizontalTextAlignment = TextAlignment.Center;
        disabledMessageLabel.SetValue(Label.TextProperty, Translate(LocalizationKeys.HearingLessonsTeleCareLessonsDisabledMessage, disabledMessageLabel, Label.TextProperty));
        disabledMessageLabel.SetDynamicResource(Label.TextColorProperty, "Lessons.HearingLessonsDisabledMessageColor");
        disabledMessageLabel.VerticalOptions = LayoutOptions.Start;
        disabledMessageLabel.VerticalTextAlignment = TextAlignment.Center;
        disabledGrid.Children.Add(disabledMessageLabel);
        rootGrid.Children.Add(disabledGrid);

        Content = rootGrid;
    }

    private object Translate(string key, BindableObject target, BindableProperty property)
    {
        var serviceProvider = new XamlServiceProvider();
        // Translate relies on the name scope that InitializeComponent registers first, so it gets
        // the page's scope and not null.
        serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new object[] { target }, property, new INameScope[] { NameScope.GetNameScope(this) }, false));
        // The extension gets the target object and property it is setting, and returns the
        // localized value for the key.
        return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(serviceProvider);
    }


    /// <summary>
    /// Each row is an icon label and a text label. The GroupType value is copied into ClassId.
    /// </summary>
    private static DataTemplate CreateGroupItemTemplate() {
        return new DataTemplate(() => {
            var icon = new Label();
            icon.SetBinding(Label.TextProperty, nameof(GroupViewModel.FontIcon));

            var text = new Label();
            text.SetBinding(Label.TextProperty, nameof(GroupViewModel.GroupItemText));

            var layout = new HorizontalStackLayout { Children = { icon, text } };
            layout.SetBinding(Element.ClassIdProperty, nameof(GroupViewModel.GroupType));
            return layout;
        });
    }

    /// <summary>
    /// A tab: the group's row, a tap on it runs the page's TabItemTappedCommand with the group.
    /// </summary>
    private object LoadLessonGroupTemplate()
    {
        // Each call builds a fresh layout, so every tab has its own gesture recognizer.
        var layout = (View)CreateGroupItemTemplate().CreateContent();
        var tap = new TapGestureRecognizer();
        // Setting source to this makes the path resolve on the page's view model rather than on
        // the group item.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.TabItemTappedCommand", source: this));
        // The command receives the item's GroupType value.
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(GroupViewModel.GroupType));
        layout.GestureRecognizers.Add(tap);
        return layout;
    }

    /// <summary>
    /// A lesson row: its title; a tap on it runs the page's HearingLessonTappedCommand with the lesson.
    /// </summary>
    private object LoadHearingLessonTemplate()
    {
        var title = new Label { Padding = new Thickness(20, 10), FontSize = 18 };
        title.SetBinding(Label.TextProperty, nameof(HearingLessonDetail.Title));
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.HearingLessonTappedCommand", source: this));
        // The path "." passes the whole lesson item as the parameter.
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        title.GestureRecognizers.Add(tap);
        return title;
    }
}
