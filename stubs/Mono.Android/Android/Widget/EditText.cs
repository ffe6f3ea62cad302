// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// An editable text box.
    /// </summary>
    public class EditText : View
    {
        /// <summary>
        /// Creates the text box in the given context.
        /// </summary>
        public EditText(Context context) : base(context)
        {
        }

        /// <summary>
        /// The text.
        /// </summary>
        public string Text { get; set; } = string.Empty;

        /// <summary>
        /// The caret position.
        /// </summary>
        public int SelectionStart { get; private set; }

        /// <summary>
        /// Callback of the text selection menu.
        /// </summary>
        public ActionMode.ICallback CustomSelectionActionModeCallback { get; set; }

        /// <summary>
        /// Callback of the insertion (paste) menu.
        /// </summary>
        public ActionMode.ICallback CustomInsertionActionModeCallback { get; set; }

        /// <summary>
        /// Moves the caret to the given index.
        /// </summary>
        public void SetSelection(int index)
        {
            ArgumentOutOfRangeException.ThrowIfNegative(index);
            ArgumentOutOfRangeException.ThrowIfGreaterThan(index, Text.Length);
            SelectionStart = index;
        }
    }
}
