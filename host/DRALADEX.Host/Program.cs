// The example host: plays the phone's platform for the app on this machine. It starts the app, prints
// each page as it is shown (type and route path), and navigates to each route path of its input, one a
// line, as a user's tap would, until the input ends. A line "answer: <button>" answers the next alert or
// action sheet with that button (else the first button is chosen); alerts are printed as "alert: ...".
using DRALADEX.Host;

var platform = await HostPlatform.StartAsync(Environment.GetEnvironmentVariable("DRALADEX_DATA") ?? Path.Combine(Path.GetTempPath(), "draladex-host"));
string shown = null;

while (true)
{
    await PrintShownPageAsync();
    var line = await Task.Run(Console.ReadLine);
    if (line == null)
    {
        break;
    }

    if (string.IsNullOrWhiteSpace(line))
    {
        continue;
    }

    if (line.StartsWith("answer:", StringComparison.Ordinal))
    {
        HostAlerts.Answer(line["answer:".Length..].Trim());
        continue;
    }

    try
    {
        await platform.NavigateAsync(line.Trim());
    }
    catch (Exception exception)
    {
        Console.WriteLine($"error: {line.Trim()}: {exception.GetBaseException().Message}");
    }
}

await PrintShownPageAsync();
return 0;

async Task PrintShownPageAsync()
{
    for (var i = 0; i < 20; i++)
    {
        await Task.Delay(100);
        var page = await platform.ShownPageAsync();
        var description = page == null ? null : $"{page.GetType().FullName} {HostPlatform.PathOf(page.GetType())}";
        if (description != null && description != shown)
        {
            shown = description;
            Console.WriteLine($"page: {description}");
        }
    }
}
