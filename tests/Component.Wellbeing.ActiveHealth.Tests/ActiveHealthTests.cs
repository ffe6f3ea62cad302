using Component.Contracts;
using Component.Contracts.Models;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.ViewModel;
using Component.Wellbeing.ActiveHealth.ViewModel.PhysicalActivity;
using Component.Wellbeing.ActiveHealth.ViewModel.Settings;
using System.Collections.ObjectModel;
using Component.Wellbeing.Contracts.Models;
using Microcharts;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using RENBEVIA.Foundation.Locator.Basic;

namespace Component.Wellbeing.ActiveHealth.Tests;

/// <summary>
/// The step goal of the started app's active-health settings, given the day's steps; each test
/// removes the goal settings it stored.
/// </summary>
[Collection(nameof(StartedApp))]
public class ActiveHealthTests(StartedApp app) : IAsyncLifetime
{
    private static T Resolve<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private static IConfigurationService Configuration => Resolve<IConfigurationService>();

    private static WellbeingData TodaysSteps(uint steps) => new(new[]
    {
        new ActualActivity
        {
            ActualPeriod = ActualPeriod.Today, Activity = Activity.Steps,
            ActivityRecord = new() { StepCount = steps, PeriodStart = DateTime.Today, PeriodEnd = DateTime.Today.AddDays(1) }
        },
    }, []);

    public Task InitializeAsync() => app.WaitForPageAsync<HomePage>();

    public async Task DisposeAsync()
    {
        await Configuration.DeleteConfiguration(ConfigurationKeys.StepCounterTargetSettings);
        await Configuration.DeleteConfiguration(ConfigurationKeys.StepCounterTargetSettingsEnabled);
    }

    [Fact]
    public async Task SavedStepGoalIsStoredAndRedrawsTheProgress()
    {
        var goal = Resolve<StepTargetSettingViewModel>();
        await goal.Initialize(ActiveHealthCategory.StepCounter);
        goal.Update(TodaysSteps(4000));

        goal.TargetSettingsPopupViewModel.SelectedItem = "8000";
        await goal.TargetSettingsPopupViewModel.SaveCommand.ExecuteAsync(null);

        await StartedApp.WaitAsync(async () => await Configuration.GetConfiguration(ConfigurationKeys.StepCounterTargetSettings) == 8000);
        await StartedApp.WaitAsync(() => Task.FromResult(goal.Target == 8000 && goal.CircularProgressChartViewModel.CurrentProgress == 50));
    }

    [Fact]
    public async Task DisabledGoalShowsNoProgress()
    {
        await Configuration.SetConfiguration(ConfigurationKeys.StepCounterTargetSettingsEnabled, false);
        var goal = Resolve<StepTargetSettingViewModel>();
        await goal.Initialize(ActiveHealthCategory.StepCounter);

        goal.Update(TodaysSteps(4000));

        Assert.Equal(0, goal.CircularProgressChartViewModel.CurrentProgress);
    }

    [Fact]
    public void WeightThatIsNoNumberDoesNotThrowAndCannotBeSaved()
    {
        var weight = Resolve<WeightSettingsViewModel>();
        weight.DisplayWeightInKg = "80";
        weight.WeightInKgUnfocusedCommand.Execute(null);
        Assert.True(weight.HasValues());

        weight.DisplayWeightInKg = "8a";
        weight.WeightInKgUnfocusedCommand.Execute(null);

        Assert.False(weight.HasValues());
    }

    [Fact]
    public void PhysicalActivityBarOfMoreThanADayIsLabelledInTotalHours()
    {
        var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        var history = Resolve<PhysicalActivityHistoryContentViewModel>();
        history.Initialize(ActiveHealthCategory.PhysicalActivity);
        Dictionary<string, ObservableCollection<ChartEntry>> entries = null;

        history.Update(new WellbeingData([], new[]
        {
            new HistoricActivity
            {
                HistoricPeriod = HistoricPeriod.LastTwelveMonths, Activity = Activity.ModerateActivity,
                ActivityRecord = new() { Duration = TimeSpan.FromHours(25.5), PeriodStart = month, PeriodEnd = month.AddMonths(1) }
            },
        }), chart => entries = chart, HistoricPeriod.LastTwelveMonths);

        Assert.Equal("25:30 h", entries[HistoryContentViewModel.PrimaryEntriesKey][0].ValueLabel);
    }
}
