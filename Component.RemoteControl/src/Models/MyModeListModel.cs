/*
 * Describes a selectable mode for a list. MyModeModel holds the mode value, a title, an active
 * image and a passive image, and MyModeListModel adds a description and a selection flag that
 * picks which image is shown. Two models are equal when they wrap the same mode value, whatever
 * their titles or images.
 */
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Models
{
    internal class MyModeListModel : MyModeModel
    {
        private bool _isSelected;
        public string Description { get; }

        /// <summary>
        /// Computed, so it has no setter to raise its own change; the IsSelected setter announces
        /// it instead.
        /// </summary>
        public string Image => IsSelected ? ActiveImage : PassiveImage;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                Set(ref _isSelected, value);
                // Raised after every set, even when IsSelected did not change, so a bound image is
                // re-read each time.
                OnPropertyChanged(nameof(Image));
            }
        }

        public MyModeListModel(TemporaryHearingInstrumentSetting myMode, string title, string description, string activeImage, string passiveImage) : base(myMode, title, activeImage, passiveImage)
        {
            Description = description;
        }
    }

    internal class MyModeModel : BindableBase
    {
        public TemporaryHearingInstrumentSetting MyMode { get; }
        public string ActiveImage { get; }
        public string PassiveImage { get; }
        public string Title { get; }

        public MyModeModel(TemporaryHearingInstrumentSetting myMode, string title, string activeImage, string passiveImage)
        {
            MyMode = myMode;
            Title = title;
            ActiveImage = activeImage;
            PassiveImage = passiveImage;
        }

        /// <summary>
        /// Equality uses only MyMode, and GetHashCode matches it, so collection lookups and
        /// Contains treat two entries with the same mode as one.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is not MyModeModel myModeModel) return false;

            return MyMode == myModeModel.MyMode;
        }

        public override int GetHashCode() => MyMode.GetHashCode();
    }
}
