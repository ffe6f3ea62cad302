/*
 * Exposes a simulated firmware version. All behaviour is inherited from the base extension over
 * the Version repository given to the constructor.
 */
using System;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidSimulation.Extensions
{
    internal class FakeFirmwareVersionExtension : Extension<Version>, IFirmwareVersionExtension
    {
        public FakeFirmwareVersionExtension(IRepository<Version> repository) : base(repository)
        {
        }
    }
}
