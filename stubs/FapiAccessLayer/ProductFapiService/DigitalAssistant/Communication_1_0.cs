// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.DigitalAssistant
{
    /// <summary>
    /// The parameters of DigitalAssistant 1.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_1_0 : ServiceCommunication
    {
        public Communication_1_0(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads DigitalAssistantEnable.
        /// </summary>
        public Communication_1_0 GetDigitalAssistantEnable()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads DigitalAssistantGuid.
        /// </summary>
        public Communication_1_0 GetDigitalAssistantGuid()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads FourBandLevelMeter.
        /// </summary>
        public Communication_1_0 GetFourBandLevelMeter()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads DigitalAssistantSettingsChanged.
        /// </summary>
        public Communication_1_0 GetDigitalAssistantSettingsChanged()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Writes DigitalAssistantSettingsChanged.
        /// </summary>
        public Communication_1_0 SetDigitalAssistantSettingsChanged(OnOffLowercaseStep step)
        {
            Write(step);
            return this;
        }

        /// <summary>
        /// Reads DigitalAssistantAvailable.
        /// </summary>
        public Communication_1_0 GetDigitalAssistantAvailable()
        {
            Access();
            return this;
        }
    }
}
