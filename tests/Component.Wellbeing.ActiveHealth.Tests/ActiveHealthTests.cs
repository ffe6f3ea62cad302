using Component.Contracts.Models;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel;
using Component.Wellbeing.ActiveHealth.ViewModel.PhysicalActivity;
using Component.Wellbeing.Contracts.Models;
using NSubstitute;

namespace Component.Wellbeing.ActiveHealth.Tests;

[Collection("Startup.ServiceProvider")]
public class ActiveHealthTests
{
    private static ActivityRecord Minutes(int minutes, uint steps = 0) =>
        new() { Duration = TimeSpan.FromMinutes(minutes), StepCount = steps, PeriodStart = DateTime.Today, PeriodEnd = DateTime.Today.AddDays(1) };

    private static WellbeingData Today(int moderate, int fast, uint steps, params HistoricActivity[] history) => new(new[]
    {
        new ActualActivity { ActualPeriod = ActualPeriod.Today, Activity = Activity.ModerateMovement, ActivityRecord = Minutes(moderate) },
        new ActualActivity { ActualPeriod = ActualPeriod.Today, Activity = Activity.FastMovement, ActivityRecord = Minutes(fast) },
        new ActualActivity { ActualPeriod = ActualPeriod.Today, Activity = Activity.Steps, ActivityRecord = Minutes(0, steps) },
    }, history);

    [Fact]
    public async Task MovementTileShowsTodaysModerateAndFastMovementAgainstTheGoal()
    {
        using var app = new TestApp();
        var tile = app.Get<TileViewModel>();

        await tile.Initialize(TileType.Movement);
        await tile.Update(Today(moderate: 20, fast: 25, steps: 0));

        var content = Assert.IsType<PhysicalActivityTileContentViewModel>(tile.Content);
        Assert.Equal("150 %", content.DailyProgressViewModel.AchievementText);
    }

    [Fact]
    public async Task SavedStepGoalIsStoredAndRedrawsTheProgress()
    {
        using var app = new TestApp();
        var goal = app.Get<StepTargetSettingViewModel>();
        await goal.Initialize(ActiveHealthCategory.StepCounter);
        goal.Update(Today(0, 0, steps: 4000));

        goal.TargetSettingsPopupViewModel.SelectedItem = "8000";
        await goal.TargetSettingsPopupViewModel.SaveCommand.ExecuteAsync(null);

        Assert.Equal(8000, await app.Configuration.GetConfiguration(ConfigurationKeys.StepCounterTargetSettings));
        Assert.Equal(8000, goal.Target);
        Assert.Equal(50, goal.CircularProgressChartViewModel.CurrentProgress);
        await app.Tracking.Received().TrackEvent("WellbeingActiveHealth",
            Arg.Is<IDictionary<string, object>>(d => d.ContainsKey("StepCounterTargetSettingsChanged")));
    }

    [Fact]
    public async Task DisabledGoalShowsNoProgress()
    {
        using var app = new TestApp();
        await app.Configuration.SetConfiguration(ConfigurationKeys.StepCounterTargetSettingsEnabled, false);
        var goal = app.Get<StepTargetSettingViewModel>();
        await goal.Initialize(ActiveHealthCategory.StepCounter);

        goal.Update(Today(0, 0, steps: 4000));

        Assert.Equal(0, goal.CircularProgressChartViewModel.CurrentProgress);
    }

    [Fact]
    public async Task PeriodChangeRedrawsTheStepHistoryAndIsTracked()
    {
        using var app = new TestApp();
        var history = app.Get<HistoryViewModel>();
        await history.Initialize(ActiveHealthCategory.StepCounter);
        history.Update(Today(0, 0, 0,
            new HistoricActivity { HistoricPeriod = HistoricPeriod.Month, Activity = Activity.Steps, ActivityRecord = Minutes(0, 3000) },
            new HistoricActivity { HistoricPeriod = HistoricPeriod.Month, Activity = Activity.Steps, ActivityRecord = Minutes(0, 5000) }));

        await history.HandlePeriodChange.ExecuteAsync(HistoricPeriod.CalendarWeek);

        Assert.Equal(new float?[] { 3000, 5000, 0 }, history.PrimaryChartEntries.Select(e => e.Value));
        await app.Tracking.Received().TrackEvent("WellbeingActiveHealth",
            Arg.Is<IDictionary<string, object>>(d => d.ContainsKey(nameof(Tracking.StepCounterHistoricPeriodChange))));
    }

    [Fact]
    public async Task WelcomePopupIsShownOnTheFirstVisitOnly()
    {
        using var app = new TestApp();
        var onboarding = app.Get<IWellbeingOnboardingService>();

        await onboarding.ShowWelcomePopup();
        await onboarding.ShowWelcomePopup();

        await app.Popups.Received(1).ShowPopupAsync("/wellbeing.activehealth/welcomepopup", app.Get<WelcomePopupViewModel>());
    }

    [Fact]
    public async Task DebugMenuOnboardingEntryShowsTheFeatureOnboarding()
    {
        using var app = new TestApp();
        var menu = app.Get<DebugMenuViewModel>();

        var entry = menu.DebugMenuEntries.Single(e => e.Id == WellbeingDebugMenuEntries.WellbeingOnboardingPage);
        entry.Command.Execute(null);

        await app.Onboarding.Received().Show(OnboardingScope.Feature);
    }
}
