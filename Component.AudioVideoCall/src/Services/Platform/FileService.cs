/*
 * Reads an embedded manifest resource of an assembly as text: the assembly passed in or, when that
 * is null, the assembly that declares this object's runtime type. A blank path, a resource that is
 * not found and a zero-length resource all yield null rather than an exception; otherwise the
 * whole stream is read through a StreamReader.
 */
using Component.AudioVideoCall.Services.VideoCall;
using System.Reflection;

namespace Component.AudioVideoCall.Services.Platform;

public class FileService : IFileService
{
    public string? ReadFile(string filePath)
    {
        if(!string.IsNullOrWhiteSpace(filePath))
        {
            return this.GetContentAsString(filePath, assembly: null);
        }
        
        return null;
    }

    public string? ReadFile(string filePath, Assembly assembly)
    {
        if(!string.IsNullOrWhiteSpace(filePath))
        {
            return this.GetContentAsString(filePath, assembly);
        }
        
        return null;
    }

    private string GetContentAsString(string filePath, Assembly? assembly)
    {
        Stream? stream = GetResourceStream(filePath, assembly);

        if(StreamContainsNoData(stream))
        {
            return null;
        }

        string content = GetContentAsString(stream);
        stream?.Dispose();
        return content;
    }

    private static string GetContentAsString(Stream stream)
    {
        using(StreamReader streamReader = new StreamReader(stream))
        {
            return streamReader.ReadToEnd();
        }
    }

    private static bool StreamContainsNoData(Stream? stream)
    {
        return stream is null || stream.Length == 0L;
    }

    private Stream? GetResourceStream(string filePath, Assembly? assembly)
    {
        if(assembly == null)
        {
            assembly = GetAssembly();
        }
        // The name must match a manifest resource name exactly, case included; no match returns
        // null, which the caller treats as having no content.
        return assembly!.GetManifestResourceStream(filePath);
    }

    private Assembly GetAssembly()
    {
        return GetType().GetTypeInfo().Assembly;
    }
}
