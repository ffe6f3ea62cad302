// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// A slider with a draggable thumb.
    /// </summary>
    public class SeekBar : View
    {
        private int _progress;

        /// <summary>
        /// Creates the slider in the given context.
        /// </summary>
        public SeekBar(Context context) : base(context)
        {
        }

        /// <summary>
        /// Raised when the user lifts the thumb.
        /// </summary>
        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;

        /// <summary>
        /// Raised when the progress changes.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// The drawable of the track.
        /// </summary>
        public Drawable ProgressDrawable { get; set; }

        /// <summary>
        /// The drawable of the thumb.
        /// </summary>
        public Drawable Thumb { get; private set; } = new Drawable();

        /// <summary>
        /// Whether the track is split around the thumb.
        /// </summary>
        public bool SplitTrack { get; set; } = true;

        /// <summary>
        /// How far the thumb may reach past the track's ends, in pixels.
        /// </summary>
        public int ThumbOffset { get; set; }

        /// <summary>
        /// The highest progress.
        /// </summary>
        public int Max { get; set; } = 100;

        /// <summary>
        /// The current progress, kept within 0 and Max; a change raises ProgressChanged.
        /// </summary>
        public int Progress
        {
            get => _progress;
            set => SetProgress(value, false);
        }

        /// <summary>
        /// Sets the thumb drawable.
        /// </summary>
        public void SetThumb(Drawable thumb)
        {
            Thumb = thumb;
        }

        /// <summary>
        /// Moves the thumb as the user's drag does.
        /// </summary>
        public void Drag(int progress)
        {
            SetProgress(progress, true);
        }

        /// <summary>
        /// Ends the user's drag.
        /// </summary>
        public void Release()
        {
            StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
        }

        private void SetProgress(int value, bool fromUser)
        {
            value = Math.Clamp(value, 0, Max);
            if (value == _progress)
            {
                return;
            }

            _progress = value;
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, fromUser));
        }

        /// <summary>
        /// Arguments of StopTrackingTouch.
        /// </summary>
        public class StopTrackingTouchEventArgs : EventArgs
        {
            /// <summary>
            /// Creates the arguments for the given slider.
            /// </summary>
            public StopTrackingTouchEventArgs(SeekBar seekBar)
            {
                SeekBar = seekBar;
            }

            /// <summary>
            /// The slider.
            /// </summary>
            public SeekBar SeekBar { get; }
        }

        /// <summary>
        /// Arguments of ProgressChanged.
        /// </summary>
        public class ProgressChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Creates the arguments for the given slider and progress.
            /// </summary>
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            /// <summary>
            /// The slider.
            /// </summary>
            public SeekBar SeekBar { get; }

            /// <summary>
            /// The new progress.
            /// </summary>
            public int Progress { get; }

            /// <summary>
            /// Whether the user moved the thumb.
            /// </summary>
            public bool FromUser { get; }
        }
    }
}
