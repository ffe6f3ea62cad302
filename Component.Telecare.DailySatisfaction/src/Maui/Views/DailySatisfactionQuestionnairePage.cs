using Component.Telecare.DailySatisfaction.Models;
using Component.Telecare.DailySatisfaction.ViewModels;

namespace Component.Telecare.DailySatisfaction.Maui.Views;

/// <summary>
/// The daily satisfaction question with its options; a tap picks an option, the button goes on to
/// the next question or sends the answers.
/// </summary>
public class DailySatisfactionQuestionnairePage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public DailySatisfactionQuestionnairePage(DailySatisfactionQuestionnaireViewModel viewModel)
    {
        BindingContext = viewModel;

        var question = new Label();
        question.SetBinding(Label.TextProperty, nameof(DailySatisfactionQuestionnaireViewModel.QuestionText));

        var options = new CollectionView
        {
            ItemTemplate = new DataTemplate(() =>
            {
                var option = new Label();
                option.SetBinding(Label.TextProperty, nameof(DailySatisfactionOption.OptionTitle));
                var tap = new TapGestureRecognizer { Command = viewModel.SelectItemCommand };
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                option.GestureRecognizers.Add(tap);
                return option;
            })
        };
        options.SetBinding(ItemsView.ItemsSourceProperty, nameof(DailySatisfactionQuestionnaireViewModel.QuestionnaireList));

        var finish = new Button { Command = viewModel.FinishCommand };
        finish.SetBinding(Button.TextProperty, nameof(DailySatisfactionQuestionnaireViewModel.OptionsButtonText));

        Content = new VerticalStackLayout { Children = { question, options, finish } };
    }
}
