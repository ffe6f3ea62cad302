/*
 * Simulates the CROS volume slider. The base class handles slider reads and writes over a CROS
 * volume repository, and the CROS and BiCROS checks are forwarded to that repository for each
 * side.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    internal class FakeCrosVolumeExtension : SliderExtension<ICrosVolume>, ICrosVolumeExtension
    {
        private readonly ICrosVolumeRepository _repository;

        public FakeCrosVolumeExtension(ICrosVolumeRepository repository) : base(repository)
        {
            _repository = repository;
        }

        public async ValueTask<bool> IsBiCrosAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.IsBiCrosAsync(side);
        }

        public async ValueTask<bool> IsCrosAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.IsCrosAsync(side);
        }

        /// <summary>
        /// Hides the base type's Changed member. RaiseChangedEvent invokes only this event, with
        /// the side attached, so listeners attached through a SliderExtension reference are not
        /// reached by it.
        /// </summary>
        public new event EventHandler<CrosVolumeChangedArgs> Changed;

        protected override void RaiseChangedEvent(Side side, ICrosVolume crosVolume)
        {
            Changed?.Invoke(this, new CrosVolumeChangedArgs(side, crosVolume));
        }
    }
}
