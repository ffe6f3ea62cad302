/*
 * Reads embedded manifest resources. GetResourceStream opens one from a given or default assembly,
 * and GetContentAsString reads it fully into a string. Read failures are logged with a fixed
 * message and are not rethrown.
 */
using Microsoft.Extensions.Logging;
using System.Reflection;

namespace Component.AudioVideoCall.Core.Services.Platform
{
    public class StreamService : IStreamService
    {
        private readonly ILogger<StreamService> _videoCallLogger;
        public StreamService(ILogger<StreamService> videoCallLogger)
        {
            _videoCallLogger = videoCallLogger;
        }

        /// <summary>
        /// Returns null when the resource is missing or empty, string.Empty when an exception
        /// occurs, and the text otherwise. The finally block disposes the stream whenever one was
        /// opened, including on the early return.
        /// </summary>
        public virtual string GetContentAsString(string filePath, Assembly assembly)
        {
            string content = string.Empty;
            Stream stream = null;
            try
            {
                stream = GetResourceStream(filePath, assembly);
                if (StreamContainsNoData(stream))
                {
                    return null;
                }
                content = GetContentAsString(stream);
            }
            catch (Exception exception)
            {
                Log(exception);
            }
            finally
            {
                stream?.Dispose();
            }
            return content;
        }

        private static string GetContentAsString(Stream stream)
        {
            using var streamReader = new StreamReader(stream);
            return streamReader.ReadToEnd();
        }

        private static bool StreamContainsNoData(Stream stream)
        {
            // A null stream is what GetManifestResourceStream returns for a resource name it does
            // not know.
            return stream == null || stream.Length == 0;
        }

        public Stream GetResourceStream(string filePath, Assembly assembly)
        {
            // With no assembly given, it falls back to the assembly of this object's runtime type;
            // for a subclass, that is the subclass's assembly.
            if (assembly == null)
            {
                assembly = GetAssembly();
            }
            // filePath is used as the manifest resource name, not as a path on disk.
            return assembly.GetManifestResourceStream(filePath);
        }

        private void Log(Exception exception)
        {
            _videoCallLogger.LogError(exception, "Unable to read video call config files");
        }

        private Assembly GetAssembly()
        {
            return GetType().GetTypeInfo().Assembly;
        }
    }
}
