// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Views
{
    /// <summary>
    /// A contextual mode of the UI, such as the text selection menu.
    /// </summary>
    public abstract class ActionMode : Java.Lang.Object
    {
        /// <summary>
        /// Callbacks of an action mode's life cycle.
        /// </summary>
        public interface ICallback
        {
            /// <summary>
            /// An item was clicked; true if handled.
            /// </summary>
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);

            /// <summary>
            /// The mode is being created; false cancels it.
            /// </summary>
            bool OnCreateActionMode(ActionMode mode, IMenu menu);

            /// <summary>
            /// The mode ends.
            /// </summary>
            void OnDestroyActionMode(ActionMode mode);

            /// <summary>
            /// The mode is being refreshed; true if the menu changed.
            /// </summary>
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }

        /// <summary>
        /// Base class for action mode callbacks.
        /// </summary>
        public abstract class Callback2 : Java.Lang.Object, ICallback
        {
            /// <inheritdoc />
            public abstract bool OnActionItemClicked(ActionMode mode, IMenuItem item);

            /// <inheritdoc />
            public abstract bool OnCreateActionMode(ActionMode mode, IMenu menu);

            /// <inheritdoc />
            public abstract void OnDestroyActionMode(ActionMode mode);

            /// <inheritdoc />
            public abstract bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }
    }
}
