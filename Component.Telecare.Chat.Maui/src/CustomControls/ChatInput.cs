using System.Windows.Input;

namespace Component.Telecare.Chat.Maui.CustomControls;

/// <summary>
/// The message box under the chat: an entry and a send button that runs Command with
/// CommandParameter; focusing the entry runs FocusedCommand.
/// </summary>
public class ChatInput : ContentView
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(
        nameof(Text), typeof(string), typeof(ChatInput), null, BindingMode.TwoWay);

    public static readonly BindableProperty CommandProperty = BindableProperty.Create(
        nameof(Command), typeof(ICommand), typeof(ChatInput));

    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
        nameof(CommandParameter), typeof(object), typeof(ChatInput));

    public static readonly BindableProperty FocusedCommandProperty = BindableProperty.Create(
        nameof(FocusedCommand), typeof(ICommand), typeof(ChatInput));

    public ChatInput()
    {
        var entry = new Entry { AutomationId = "TA-ChatInputEntry", VerticalOptions = LayoutOptions.Center };
        entry.SetBinding(Entry.TextProperty, new Binding(nameof(Text), BindingMode.TwoWay, source: this));
        entry.Focused += (_, _) => Run(FocusedCommand, null);
        entry.Completed += (_, _) => Run(Command, CommandParameter);

        var send = new Button { AutomationId = "TA-ChatInputSend", Text = "\u27A4", FontSize = 22, BackgroundColor = Colors.Transparent };
        send.SetDynamicResource(Button.TextColorProperty, "Telecare.Chat.HcpInfoLabel_TextColor");
        send.Clicked += (_, _) => Run(Command, CommandParameter);

        var layout = new Grid { Padding = new Thickness(10, 5), ColumnSpacing = 5, ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) } };
        layout.Add(entry, 0);
        layout.Add(send, 1);
        Content = layout;
    }

    /// <summary>
    /// The message being written.
    /// </summary>
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// Sends the message.
    /// </summary>
    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    /// <summary>
    /// Runs when the entry gets the focus.
    /// </summary>
    public ICommand FocusedCommand
    {
        get => (ICommand)GetValue(FocusedCommandProperty);
        set => SetValue(FocusedCommandProperty, value);
    }

    private static void Run(ICommand command, object parameter)
    {
        if (command?.CanExecute(parameter) == true)
        {
            command.Execute(parameter);
        }
    }
}
