using System.Windows.Input;

namespace Component.Consent.Maui.Views.Behaviors;

/// <summary>
/// Runs <see cref="Command"/> with the tapped item of a list. It takes the list's binding context,
/// since a behavior does not inherit it.
/// </summary>
public class ItemTappedEventToCommandBehavior : Behavior<ListView>
{
    /// <summary>
    /// Bindable property of <see cref="Command"/>.
    /// </summary>
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ItemTappedEventToCommandBehavior));

    /// <summary>
    /// The command run with the tapped item.
    /// </summary>
    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    /// <inheritdoc />
    protected override void OnAttachedTo(ListView bindable)
    {
        base.OnAttachedTo(bindable);
        BindingContext = bindable.BindingContext;
        bindable.BindingContextChanged += OnListViewBindingContextChanged;
        bindable.ItemTapped += OnItemTapped;
    }

    /// <inheritdoc />
    protected override void OnDetachingFrom(ListView bindable)
    {
        bindable.BindingContextChanged -= OnListViewBindingContextChanged;
        bindable.ItemTapped -= OnItemTapped;
        BindingContext = null;
        base.OnDetachingFrom(bindable);
    }

    private void OnListViewBindingContextChanged(object sender, EventArgs e)
    {
        BindingContext = ((BindableObject)sender).BindingContext;
    }

    private void OnItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (Command?.CanExecute(e.Item) == true)
        {
            Command.Execute(e.Item);
        }
    }
}
