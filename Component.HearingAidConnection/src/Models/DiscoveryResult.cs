/*
 * Wraps a Bluetooth discovery result in a settable model. The constructor copies the name,
 * description, id and completeness once, so later changes to the wrapped result do not show in
 * those properties. HearingSystem is read live from the wrapped result each time.
 */
namespace Component.HearingAidConnection.Models
{
    using Bluetooth = RENBEVIA.Foundation.Bluetooth;

    public class DiscoveryResult
    {
        private readonly Bluetooth.Abstractions.IDiscoveryResult? _model;

        public string Description { get; set; }

        public Bluetooth.Abstractions.IHearingSystem? HearingSystem => _model?.HearingSystem;

        public int Id { get; set; }

        public bool IsComplete { get; set; }

        public bool IsFake { get; set; }

        public string Name { get; set; }

        public DiscoveryResult(Bluetooth.Abstractions.IDiscoveryResult discoveryResult)
            : this(discoveryResult, false)
        {
        }

        /// <summary>
        /// A null result throws ArgumentNullException before anything is assigned. isFake only sets
        /// the IsFake flag and changes nothing else.
        /// </summary>
        public DiscoveryResult(Bluetooth.Abstractions.IDiscoveryResult discoveryResult, bool isFake)
        {
            if (discoveryResult == null)
            {
                throw new ArgumentNullException("discoveryResult", "Discovery Result cannot be null");
            }

            // A null name becomes a fixed placeholder text, so Name is never null after
            // construction. Description has no such fallback.
            Name = discoveryResult.Name ?? "No name :(";
            Description = discoveryResult.GetDescription();
            Id = discoveryResult.Id;
            IsComplete = discoveryResult.IsComplete;
            IsFake = isFake;

            _model = discoveryResult;
        }
    }
}
