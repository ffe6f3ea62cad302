/*
 * Contract for reading embedded resources from an assembly, either as a stream or as text.
 */
using System.Reflection;

namespace Component.AudioVideoCall.Core.Services.Platform
{
    public interface IStreamService
    {
        string GetContentAsString(string filePath, Assembly assembly);
        Stream GetResourceStream(string filePath, Assembly assembly);
    }
}
