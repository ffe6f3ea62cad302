/*
 * Wraps a gain as an int that converts implicitly back to int and prints as its plain number.
 */
namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant
{
    public struct GainValue
    {
        #region Public Properties

        public int Value { get; set; }

        #endregion Public Properties

        #region Public Methods

        public static GainValue Create(int value) => new GainValue { Value = value };

        /// <summary>
        /// In the default unchecked context, values above int.MaxValue wrap to negatives, so
        /// 4294967295 becomes -1.
        /// </summary>
        public static GainValue Create(uint value) => Create((int)value);

        #endregion Public Methods

        #region Public Operators

        public static implicit operator int(GainValue gainValue) => gainValue.Value;

        #endregion Public Operators

        #region Public Overrides

        public override string ToString() => Value.ToString();

        #endregion Public Overrides
    }
}
