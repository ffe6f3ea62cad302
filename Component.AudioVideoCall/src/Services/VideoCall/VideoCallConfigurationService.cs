/*
 * Supplies the video call settings, loaded once on first use. The first read of
 * VideoCallConfiguration reads the configuration file through IFileService and deserializes the
 * JSON. The result is cached in _videoCallConfiguration for every later read.
 */
using Component.AudioVideoCall.Services.Platform;
using Component.Http.Services.Contracts;

namespace Component.AudioVideoCall.Services.VideoCall;

public class VideoCallConfigurationService : IVideoCallConfigurationService
{
    /// <summary>
    /// Passed unchanged to IFileService.ReadFile as the name of the configuration source.
    /// </summary>
    private const string VideoCallConfigurationFilePath = "Component.AudioVideoCall.Configuration.VideoCallConfiguration.Json";

    private readonly IFileService _fileService;
    private readonly ISerializationService _serializationService;
    private global::VideoCall.Core.Models.VideoCallConfiguration _videoCallConfiguration;

    public global::VideoCall.Core.Models.VideoCallConfiguration VideoCallConfiguration =>
        _videoCallConfiguration ?? (_videoCallConfiguration = ReadVideoCallConfiguration());

    public VideoCallConfigurationService(IFileService fileService, ISerializationService serializationService)
    {
        _fileService = fileService;
        _serializationService = serializationService;
    }

    private global::VideoCall.Core.Models.VideoCallConfiguration ReadVideoCallConfiguration()
    {
        var videoCallConfigurationJson = _fileService.ReadFile(VideoCallConfigurationFilePath);

        return _serializationService.DeserializeJsonString<global::VideoCall.Core.Models.VideoCallConfiguration>(videoCallConfigurationJson);
    }
}
