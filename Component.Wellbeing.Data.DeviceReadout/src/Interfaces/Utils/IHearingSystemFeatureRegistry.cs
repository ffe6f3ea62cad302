/*
 * Declares an internal hook that registers a hearing-system feature under a given name.
 */
using Component.Wellbeing.Data.DeviceReadout.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;

internal interface IHearingSystemFeatureRegistry
{
    void Register(BaseHearingSystemFeature feature, string name);
}
