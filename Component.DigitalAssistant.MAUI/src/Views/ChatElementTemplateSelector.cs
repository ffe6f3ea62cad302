using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.ViewModel;
using Microsoft.Maui.Controls;

namespace Component.DigitalAssistant.MAUI.Views;

/// <summary>
/// The view of each kind of chat element: texts (a tap undoes an answer given), the assistant's
/// messages with their answer options, the hearing-aid programming message, videos and images (a tap
/// opens them) and the waiting indicator.
/// </summary>
public class ChatElementTemplateSelector : DataTemplateSelector
{
    private readonly DataTemplate _text;
    private readonly DataTemplate _group;
    private readonly DataTemplate _programming;
    private readonly DataTemplate _media;
    private readonly DataTemplate _waiting;
    private readonly DataTemplate _empty;

    /// <summary>
    /// Builds the templates; taps go to the view model's interact command.
    /// </summary>
    public ChatElementTemplateSelector(ChatViewModel viewModel)
    {
        _text = new DataTemplate(() => Tappable(TextLabel(nameof(TextChatElement.Text)), viewModel));
        _programming = new DataTemplate(Programming);
        _media = new DataTemplate(() => Tappable(TextLabel(nameof(VideoChatElement.Title)), viewModel));
        _waiting = new DataTemplate(() => new ActivityIndicator { IsRunning = true });
        _empty = new DataTemplate(() => new ContentView());
        _group = new DataTemplate(() =>
        {
            var messages = new VerticalStackLayout();
            messages.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(GroupedTextSuggestionChatElement.Messages)));
            BindableLayout.SetItemTemplate(messages, _text);

            var programming = Programming();
            programming.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(GroupedTextSuggestionChatElement.ProgrammingChat)));

            var suggestions = new VerticalStackLayout();
            suggestions.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(GroupedTextSuggestionChatElement.Suggestions)));
            BindableLayout.SetItemTemplate(suggestions, new DataTemplate(() =>
            {
                var answer = new Button { Command = viewModel.InteractCommand };
                answer.SetBinding(Button.TextProperty, new Binding(nameof(SuggestionChatElement.Text)));
                answer.SetBinding(Button.CommandParameterProperty, new Binding("."));
                return answer;
            }));

            return new VerticalStackLayout { Children = { messages, programming, suggestions } };
        });
    }

    /// <summary>
    /// The template of the element's kind.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        return item switch
        {
            TextChatElement => _text,
            GroupedTextSuggestionChatElement => _group,
            ProgrammingChatElement => _programming,
            VideoChatElement or ImageChatElement => _media,
            AnimationChatElement => _waiting,
            _ => _empty
        };
    }

    private static View Programming()
    {
        var busy = new ActivityIndicator { IsRunning = true };
        busy.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(ProgrammingChatElement.ProgrammingInProgress)));
        return new VerticalStackLayout
        {
            Children =
            {
                TextLabel(nameof(ProgrammingChatElement.Title)),
                busy,
                TextLabel(nameof(ProgrammingChatElement.Message)),
                TextLabel(nameof(ProgrammingChatElement.SecondaryMessage))
            }
        };
    }

    private static Label TextLabel(string path)
    {
        var label = new Label();
        label.SetBinding(Label.TextProperty, new Binding(path));
        return label;
    }

    private static View Tappable(View view, ChatViewModel viewModel)
    {
        var tap = new TapGestureRecognizer { Command = viewModel.InteractCommand };
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        view.GestureRecognizers.Add(tap);
        return view;
    }
}
