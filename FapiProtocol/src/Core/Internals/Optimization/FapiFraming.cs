// Stand-in: the device's frame layout is not in the repository; here a frame is its items' request streams one after the other, answered by their answer streams in the same order (as the client splits the answer).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiProtocol.Core.Internals.Optimization
{
    /// <summary>
    /// Packs the data items of a request into frames that fit the link, in request order.
    /// </summary>
    internal class FapiFraming
    {
        private readonly List<FapiRequestData> _requestData;
        private int _nextIndex;

        /// <summary>
        /// Frames for the given items.
        /// </summary>
        public FapiFraming(IEnumerable<FapiRequestData> requestData)
        {
            _requestData = requestData.ToList();
        }

        /// <summary>
        /// The next items whose request streams, and whose answer streams, together fit in the given length; an item
        /// longer than that goes alone. Empty once every item has been framed.
        /// </summary>
        public IEnumerable<FapiRequestData> GetNextFrame(int maxFrameLength)
        {
            var frame = new List<FapiRequestData>();
            var requestLength = 0;
            var answerLength = 0;
            while (_nextIndex < _requestData.Count)
            {
                var item = _requestData[_nextIndex];
                var nextRequestLength = requestLength + item.RequestStream.Length;
                var nextAnswerLength = answerLength + item.AnswerStream.Length;
                if (frame.Count > 0 && (nextRequestLength > maxFrameLength || nextAnswerLength > maxFrameLength))
                {
                    break;
                }

                frame.Add(item);
                requestLength = nextRequestLength;
                answerLength = nextAnswerLength;
                _nextIndex++;
            }

            return frame;
        }

        /// <summary>
        /// The bytes sent for a frame: its items' request streams in order.
        /// </summary>
        public byte[] CreateRequestBuffer(List<FapiRequestData> frame)
        {
            return frame.SelectMany(item => item.RequestStream).ToArray();
        }

        /// <summary>
        /// Room for the device's answer to a frame: as long as its items' answer streams together.
        /// </summary>
        public byte[] CreateAnswerBuffer(List<FapiRequestData> frame)
        {
            return new byte[frame.Sum(item => item.AnswerStream.Length)];
        }
    }
}
