namespace Component.HaDataProvider.Models
{
    /// <summary>
    /// Class to hold the serial number of the connected hearing aids devices.
    /// </summary>
    public class HearingAidsDetails
    {
        public string LeftSerialNumber { get; set; }

        public string RightSerialNumber { get; set; }

        /// <summary>
        /// This is only true after VerifyHearingAidsSerialNumbers has passed; new instances start
        /// as invalid.
        /// </summary>
        public bool AreSerialNumbersValid { get; set; }
    }
}
