/*
 * Opens the device's email composer through MAUI's IEmail. It also holds helpers that copy an
 * EmailMessage into an Android send intent and make a file shareable through FileProvider.
 */
using Android.Content;
using Android.Net;
using Android.Util;
using AndroidX.Core.Content;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Storage;
using DRALADEX.Core.Services.Utilities;
using File = Java.IO.File;

namespace DRALADEX.Maui.Services.Utilities;

public class EmailService : IEmailService
{
    private const int androidApiLevel = 34;

    private readonly IEmail _email;

    public EmailService(IEmail email)
    {
        _email = email;
    }

    public async Task ComposeWithoutSplitScreen(EmailMessage email)
    {
        try
        {
            await _email.ComposeAsync(email);
        }
        catch
        {
            // Any failure, such as no email app being available, is logged and swallowed, so the
            // returned task still completes successfully.
            Log.Error("Exception", "Error occurred while opening Email Application without split screen");
        }
    }

    private static void AddMessageDetails(EmailMessage message, Intent intent)
    {
        intent.PutExtra(Intent.ExtraText, message.Body);

        // The subject and recipients are added only when present; an empty subject or an empty To
        // list leaves those extras unset.
        if (!string.IsNullOrEmpty(message?.Subject))
        {
            intent.PutExtra(Intent.ExtraSubject, message.Subject);
        }

        if (message?.To?.Count > 0)
        {
            intent.PutExtra(Intent.ExtraEmail, message.To.ToArray());
        }
    }

    private static Android.Net.Uri GetShareableFileUri(FileBase file)
    {
        var fileToShare = new File(file.FullPath);
        return FileProvider.GetUriForFile(Android.App.Application.Context, Android.App.Application.Context.PackageName + ".provider", fileToShare);
    }
}
