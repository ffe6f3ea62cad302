/*
 * Holds a replaceable map from FourBandLevel to integer levels, which starts empty so that callers
 * can add entries without a null check.
 */
using System.Collections.Generic;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant
{
    public class FourBandLevelMeter
    {
        #region Public Properties

        public IDictionary<FourBandLevel, int> FourBandLevels { get; set; }

        #endregion Public Properties

        #region Public Constructors

        public FourBandLevelMeter()
        {
            FourBandLevels = new Dictionary<FourBandLevel, int>();
        }

        #endregion Public Constructors
    }
}
