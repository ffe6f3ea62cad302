using System;

namespace Component.HaDataProvider.Models
{
    /// <summary>
    /// The consent record posted to the rt-app API; CreateDateTime holds UTC from the service's
    /// clock helper.
    /// </summary>
    public class FenroRenConsentDto
    {
        /// <summary>
        /// The Left hearing aid serial number if the user has a left hearing aid.
        /// </summary>
        public string LeftSerialNumber { get; set; }

        /// <summary>
        /// The Right hearing aid serial number if the user has a right hearing aid.
        /// </summary>
        public string RightSerialNumber { get; set; }
        
        /// <summary>
        /// get or sets the consent to share wearing time with hear.com
        /// </summary>
        public bool IsConsentGranted { get; set; }

        /// <summary>
        /// The date and time when the consent has been set.
        /// </summary>
        public DateTime CreateDateTime { get; set; }
    }
}
