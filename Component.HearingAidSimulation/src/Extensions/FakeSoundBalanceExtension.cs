using System;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Sound balance of a fake hearing system, kept in its stored rows.
    /// </summary>
    internal class FakeSoundBalanceExtension : SliderExtension<ISoundBalance>, ISoundBalanceExtension
    {
        public FakeSoundBalanceExtension(ISliderRepository<ISoundBalance> repository) : base(repository)
        {
        }

        public event EventHandler<SoundBalanceChangedArgs>? Changed;

        protected override void RaiseChangedEvent(Side side, ISoundBalance soundBalance)
        {
            Changed?.Invoke(this, new SoundBalanceChangedArgs(side, soundBalance));
        }
    }
}
