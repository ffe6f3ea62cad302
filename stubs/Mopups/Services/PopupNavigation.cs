// Stand-in for the Mopups package (popup pages over MAUI; not served by the registry).
using Mopups.Events;
using Mopups.Interfaces;
using Mopups.Pages;

namespace Mopups.Services
{
    /// <summary>
    /// An in-memory popup stack raising Pushed and Popped; a pushed page appears over the app's window, a removed
    /// one disappears.
    /// </summary>
    public class PopupNavigation : IPopupNavigation
    {
        private readonly List<PopupPage> _popupStack = new();

        /// <inheritdoc />
        public event EventHandler<PopupNavigationEventArgs> Pushed;

        /// <inheritdoc />
        public event EventHandler<PopupNavigationEventArgs> Popped;

        /// <inheritdoc />
        public IReadOnlyList<PopupPage> PopupStack => _popupStack.ToList();

        /// <inheritdoc />
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (_popupStack.Contains(page))
            {
                throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
            }

            _popupStack.Add(page);
            Pushed?.Invoke(this, new PopupNavigationEventArgs(page, animate));
            page.Parent ??= Application.Current?.Windows.FirstOrDefault()?.Page;
            page.SendAppearing();
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task PopAsync(bool animate = true)
        {
            if (_popupStack.Count == 0)
            {
                throw new InvalidOperationException("No Page in PopupStack");
            }

            return RemovePageAsync(_popupStack[^1], animate);
        }

        /// <inheritdoc />
        public async Task PopAllAsync(bool animate = true)
        {
            while (_popupStack.Count > 0)
            {
                await PopAsync(animate);
            }
        }

        /// <inheritdoc />
        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (!_popupStack.Remove(page))
            {
                throw new InvalidOperationException("The page has not been pushed yet or has been removed already");
            }

            page.SendDisappearing();
            Popped?.Invoke(this, new PopupNavigationEventArgs(page, animate));
            return Task.CompletedTask;
        }
    }
}
