using AutoMapper;
using Component.Contracts.Models;
using Plugin.LocalNotification;
using Plugin.LocalNotification.EventArgs;

namespace Component.Core.MAUI.Services;

/// <summary>
/// Maps the notification plugin's types to the contract models.
/// </summary>
public class MappingProfile : Profile
{
    public MappingProfile()
    {
        CreateMap<NotificationRequest, LocalNotificationRequest>()
            .ForMember(request => request.Category, options => options.MapFrom(request => request.CategoryType))
            .ForMember(request => request.Body, options => options.MapFrom(request => request.Description))
            .ForMember(request => request.AppIcon, options => options.MapFrom(request => request.Android.IconSmallName.ResourceName))
            .ForMember(request => request.FeatureIconName, options => options.MapFrom(request => request.Android.IconLargeName.ResourceName));
        CreateMap<NotificationActionEventArgs, LocalNotificationActionEventArgs>();
    }
}
