namespace DRALADEX.Core.Views.OnBoarding;

/// <summary>
/// An onboarding view.
/// </summary>
public class TeleCareOnBoardingView : ContentView
{
}
