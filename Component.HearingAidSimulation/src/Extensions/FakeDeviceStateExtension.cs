/*
 * Holds simulated bond, connection and selection state for each side in a device state repository.
 * Getters read it synchronously. The two setters write each side the receiver side names, left
 * before right, and raise the matching event right after each write. The event carries the side,
 * so Both produces two events, each tagged with its side. Updates made only through the repository
 * raise nothing from this class.
 */
using System;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Utilities;

namespace Component.HearingAidSimulation.Extensions
{
    public class FakeDeviceStateExtension : IDeviceStateExtension
    {
        private readonly IDeviceStateRepository _repository;

        public FakeDeviceStateExtension(IDeviceStateRepository repository)
        {
            _repository = repository;
        }

        public BondState GetBondState(Side side)
        {
            return _repository.GetBondState(side);
        }

        public ConnectionDetails GetConnectionDetails(Side side)
        {
            return _repository.GetConnectionDetails(side);
        }

        public ConnectionStatus GetConnectionStatus(Side side)
        {
            return _repository.GetConnectionStatus(side);
        }

        /// <summary>
        /// Maps to the repository's GetIsSelected; this class has no setter for selection.
        /// </summary>
        public bool IsSelected(Side side)
        {
            return _repository.GetIsSelected(side);
        }

        public event EventHandler<ConnectionDetailsChangedArgs> ConnectionDetailsChanged;
        public event EventHandler<ConnectionStatusChangedArgs> ConnectionStatusChanged;

        /// <summary>
        /// Event order matters to handlers: when the left event fires, the right side still holds
        /// its old details.
        /// </summary>
        public void SetConnectionDetails(ReceiverSide receiverSide, ConnectionDetails details)
        {
            if (receiverSide.HasLeft())
            {
                _repository.UpdateConnectionDetails(Side.Left, details);
                RaiseConnectionDetailsChanged(Side.Left, details);
            }

            if (receiverSide.HasRight())
            {
                _repository.UpdateConnectionDetails(Side.Right, details);
                RaiseConnectionDetailsChanged(Side.Right, details);
            }
        }

        private void RaiseConnectionDetailsChanged(Side side, ConnectionDetails details)
        {
            ConnectionDetailsChanged?.Invoke(this, new ConnectionDetailsChangedArgs(side, details));
        }

        /// <summary>
        /// Uses the same write-then-raise order as SetConnectionDetails, so a handler reading the
        /// status back sees the value just stored for its side.
        /// </summary>
        public void SetConnectionStatus(ReceiverSide receiverSide, ConnectionStatus status)
        {
            if (receiverSide.HasLeft())
            {
                _repository.UpdateConnectionStatus(Side.Left, status);
                RaiseConnectionStatusChanged(Side.Left, status);
            }

            if (receiverSide.HasRight())
            {
                _repository.UpdateConnectionStatus(Side.Right, status);
                RaiseConnectionStatusChanged(Side.Right, status);
            }
        }

        private void RaiseConnectionStatusChanged(Side side, ConnectionStatus status)
        {
            ConnectionStatusChanged?.Invoke(this, new ConnectionStatusChangedArgs(side, status));
        }
    }
}
