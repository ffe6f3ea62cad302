// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiConfiguration.ChannelGain
{
    /// <summary>
    /// Steps of a gain of ChannelGain; the device's number is the step.
    /// </summary>
    public class GainStep : Step
    {
        public GainStep(int id)
            : base(id)
        {
        }
    }
}
