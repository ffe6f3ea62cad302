/*
 * Looks up the accent, background and text colours once, when the view model is built, converts
 * each to a MAUI colour and exposes them as properties that bind to the onboarding screens.
 */
using Component.Onboarding;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Extensions;
using Component.Wellbeing.ActiveHealth.ViewModel.Menu;
using Component.Wellbeing.ActiveHealth.ViewModel.PhysicalActivity;
using Component.Wellbeing.Contracts;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Graphics;

namespace Component.Wellbeing.ActiveHealth.ViewModel.Onboarding
{
    /// <summary>
    /// Colours for the onboarding screens, read once when the object is built.
    /// </summary>
    public class WellbeingOnboardingViewModel : ViewModelBase
    {
        private Color _accentColor;
        private Color _backgroundColor;
        private Color _textColor;

        public WellbeingOnboardingViewModel(IUiThreadService uiThreadService, IColorRepository colorRepository) : base(uiThreadService)
        {
            // These are the only reads from the repository, so a colour that changes there later
            // is not picked up unless one of the setters below is called.
            DefineOnboardingColors(colorRepository);
        }

        private void DefineOnboardingColors(IColorRepository colorRepository)
        {
            // .Result blocks the constructor until each colour lookup finishes, because a
            // constructor cannot await.
            AccentColor = colorRepository.Retrieve(ColorKeys.AccentColor).Result.ToMauiColor();
            BackgroundColor = colorRepository.Retrieve(ColorKeys.BackgroundColor).Result.ToMauiColor();
            TextColor = colorRepository.Retrieve(ColorKeys.TextColor).Result.ToMauiColor();
        }

        public Color AccentColor
        {
            get => _accentColor;
            // The field is passed by reference so the base class SetValue can assign it;
            // BackgroundColor and TextColor follow the same pattern.
            set => SetValue(ref _accentColor, value);
        }

        public Color BackgroundColor
        {
            get => _backgroundColor;
            set => SetValue(ref _backgroundColor, value);
        }

        public Color TextColor
        {
            get => _textColor;
            set => SetValue(ref _textColor, value);
        }
    }
}
