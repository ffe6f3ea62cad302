// Stand-in for the hearing-aid maker's FitAppBaseShared.CloudPro (not served by any registry).
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;

namespace FitAppBaseShared.CloudPro
{
    /// <summary>
    /// Common part of every message exchanged with the remote fitting relay.
    /// </summary>
    public class CloudBaseDto
    {
        /// <summary>
        /// Remote fitting session the message belongs to.
        /// </summary>
        public Guid SessionId { get; set; }

        /// <summary>
        /// Id of the message; an answer carries the id of its request.
        /// </summary>
        public Guid MessageId { get; set; }

        /// <summary>
        /// Version of the message contract; this contract is version 1.
        /// </summary>
        public int Version { get; set; } = 1;

        /// <summary>
        /// Outcome reported with an answer.
        /// </summary>
        public CloudProErrorCode ErrorCode { get; set; }

        /// <summary>
        /// Text describing the error of an answer.
        /// </summary>
        public string ErrorText { get; set; }

        /// <summary>
        /// Name of the message type.
        /// </summary>
        public string DtoType => GetType().Name;
    }
}
