/*
 * Gives the onboarding screen its background and text colors from the branding color repository.
 * Both are retrieved once in the constructor, waiting on each retrieval's Result, and converted to
 * MAUI colors. The setters are private and only this step assigns them.
 */
using Microsoft.Maui.Graphics;
using RENBEVIA.Foundation.TaskExtension;
using Component.Contracts;
using Component.Onboarding;
using Color = Microsoft.Maui.Graphics.Color;

namespace Component.DigitalAssistant.ViewModel;

public class DigitalAssistantOnBoardingViewModel: BaseViewModel
{
    public DigitalAssistantOnBoardingViewModel(IColorRepository colorRepository)
    {
        SetColorsFromBranding(colorRepository);
    }

    public Color BackgroundColor { get; private set; }
    public Color TextColor { get; private set; }


    private void SetColorsFromBranding(IColorRepository colorRepository)
    {
        BackgroundColor = colorRepository.Retrieve(ColorKeys.BackgroundColor)
            .Result
            .ToMauiColor();
        TextColor = colorRepository.Retrieve(ColorKeys.TextColor)
            .Result
            .ToMauiColor();
    }
}
