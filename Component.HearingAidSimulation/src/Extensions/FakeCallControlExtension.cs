/*
 * Simulates a hearing aid's call control setting for each side, kept in an optional repository
 * that is also passed to the base class. Enabling and disabling write Yes or No for each side the
 * receiver side names, left before right. Each write is followed by a Changed event, so Both
 * produces two events. Reads go straight to the repository for the requested side.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Extensions.Base;
using Component.HearingAidSimulation.Utilities;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    public class FakeCallControlExtension : WritableExtension<CallControlSupport>, ICallControlExtension
    {
        private readonly IOptionalRepository<CallControlSupport> _repository;

        public FakeCallControlExtension(IOptionalRepository<CallControlSupport> repository) : base(repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Each side's write is awaited in turn, so a failing left write throws before the right
        /// side is touched. If neither side is named, nothing is written and true is still
        /// returned.
        /// </summary>
        public async Task<bool> DisableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken)
        {
            if (receiverSide.HasLeft())
            {
                await _repository.UpdateAsync(Side.Left, CallControlSupport.No);
                // The event is raised only after the awaited write, so a handler that reads back
                // sees the new value. Changed carries only the value, so subscribers cannot tell
                // which side changed.
                RaiseChangedEvent(Side.Left, CallControlSupport.No);
            }

            if (receiverSide.HasRight())
            {
                await _repository.UpdateAsync(Side.Right, CallControlSupport.No);
                RaiseChangedEvent(Side.Right, CallControlSupport.No);
            }

            return true;
        }

        public async Task<bool> EnableAsync(ReceiverSide receiverSide, CancellationToken cancellationToken)
        {
            if (receiverSide.HasLeft())
            {
                await _repository.UpdateAsync(Side.Left, CallControlSupport.Yes);
                RaiseChangedEvent(Side.Left, CallControlSupport.Yes);
            }

            if (receiverSide.HasRight())
            {
                await _repository.UpdateAsync(Side.Right, CallControlSupport.Yes);
                RaiseChangedEvent(Side.Right, CallControlSupport.Yes);
            }

            return true;
        }

        public async Task<CallControlSupport> GetSupportAsync(Side side, CancellationToken cancellationToken)
        {
            return await _repository.GetValue(side);
        }

        /// <summary>
        /// Any value other than No or Unknown counts as enabled: Yes gives true, while No and
        /// Unknown give false.
        /// </summary>
        public async Task<bool> IsEnabledAsync(Side side, CancellationToken cancellationToken)
        {
            var value = await _repository.GetValue(side);
            return value is not CallControlSupport.No and not CallControlSupport.Unknown;
        }

        public event EventHandler<CallControlSupport> Changed;

        protected override void RaiseChangedEvent(Side side, CallControlSupport value)
        {
            Changed?.Invoke(this, value);
        }
    }
}
