using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider.Contracts;

namespace FapiProtocol.Core.Internals.Analyzer
{
    /// <summary>
    /// Supplies the certificate held in a resource stream.
    /// </summary>
    internal class CertificateProvider : ICertificateProvider
    {
        private readonly Stream _stream;

        public CertificateProvider(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// The resource's bytes, read from its start.
        /// </summary>
        public byte[] GetCertificate()
        {
            _stream.Position = 0;
            using var memory = new MemoryStream();
            _stream.CopyTo(memory);
            return memory.ToArray();
        }
    }
}
