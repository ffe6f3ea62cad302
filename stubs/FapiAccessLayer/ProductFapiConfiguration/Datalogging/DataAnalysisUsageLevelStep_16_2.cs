// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiConfiguration.Datalogging
{
    /// <summary>
    /// Steps of the data analysis usage level of Datalogging 16.2; the device's number is the step.
    /// </summary>
    public class DataAnalysisUsageLevelStep_16_2 : Step
    {
        public DataAnalysisUsageLevelStep_16_2(int id)
            : base(id)
        {
        }
    }
}
