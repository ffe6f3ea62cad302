/*
 * Wraps a map from AirConditionFrequencyPoints to integer values, either taken as given or built
 * from a raw sequence in which position i becomes key i + 1.
 */
using System.Collections.Generic;
using System.Linq;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant
{
    public class AudiogramAirCondition
    {
        #region Public Properties

        public IDictionary<AirConditionFrequencyPoints, int> AirConditioningValues { get; }

        #endregion Public Properties

        public AudiogramAirCondition(IDictionary<AirConditionFrequencyPoints, int> airConditioningValues)
        {
            AirConditioningValues = airConditioningValues;
        }

        public AudiogramAirCondition(IEnumerable<int> airConditioningRawValues)
        {
            var values = airConditioningRawValues.ToArray();
            var dictionary = new Dictionary<AirConditionFrequencyPoints, int>();
            for (int i = 0; i < values.Length; i++)
            {
                var frequencyPoint = (AirConditionFrequencyPoints)(i + 1);
                dictionary.Add(frequencyPoint, values[i]);
            }
            // Pads the keys up to 11 with 0xFF80 - 0x10000, which is -128; for example, 4 raw
            // values fill keys 1 to 4 and keys 5 to 11 get -128, while more than 11 values are all
            // kept unpadded.
            for (int i = values.Length; i < 11; i++)
            {
                var frequencyPoint = (AirConditionFrequencyPoints)(i + 1);
                dictionary.Add(frequencyPoint, 0xFF80 - 0x10000);
            }
            AirConditioningValues = dictionary;
        }
    }
}
