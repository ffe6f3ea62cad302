/*
 * Wires the hearing-aid connection component into the host: ConfigureServices registers view
 * models, pages and shared services, and Configure, which needs the built provider, maps the two
 * page paths to their views. The static fake setters put test doubles into FakeHearingSystems in
 * place of real discovery data.
 */
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidConnection.Models;
using Component.HearingAidConnection.Services;
using Component.HearingAidConnection.ViewModels;
using Component.HearingAidConnection.Views;
using Component.Contracts;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidConnection;

public static class Startup
{
  public static void Configure(IServiceProvider serviceProvider)
  {
    var viewRepository = serviceProvider.GetRequiredService<IViewRepository>();
    // Registration is asynchronous but blocked on here, so Configure returns only once both pages
    // are mapped.
    viewRepository.Register<ScanPage>(PageKeys.ScanPage).GetAwaiter().GetResult();
    viewRepository.Register<ReconnectPage>(PageKeys.ReconnectPage).GetAwaiter().GetResult();
  }

  public static void ConfigureServices(IServiceCollection services)
  {
    services.AddSingleton<ScanPageViewModel>();
    services.AddSingleton<ReconnectPageViewModel>();
    services.AddTransient<ScanPage>();
    services.AddTransient<ReconnectPage>();
		
    // The concrete provider is a single singleton and each interface resolves to that same
    // instance, so a hearing system set through one interface is seen through all the others; the
    // persistence service below follows the same pattern.
    services.AddSingleton<HearingSystemProvider>();
    services.AddSingleton<IInternalHearingSystemProvider>(x =>
      x.GetRequiredService<HearingSystemProvider>());
    services.AddSingleton<IBleHearingSystemProvider>(x =>
      x.GetRequiredService<HearingSystemProvider>());
    services.AddSingleton<IArcHearingSystemProvider>(x =>
      x.GetRequiredService<HearingSystemProvider>());
    services.AddSingleton<IHearingSystemProvider>(x =>
      x.GetRequiredService<HearingSystemProvider>());

    services.AddSingleton<HearingSystemPersistenceService>();
    services.AddSingleton<IBleHearingSystemPersistenceService>(x =>
      x.GetRequiredService<HearingSystemPersistenceService>());
    services.AddSingleton<IHearingSystemPersistenceService>(x =>
      x.GetRequiredService<HearingSystemPersistenceService>());
  }

  public static void DeleteFakeArcHearingSystem()
  {
    FakeHearingSystems.FakeArcHearingSystem = null;
  }

  public static void DeleteFakeBleHearingSystems()
  {
    FakeHearingSystems.FakeBleHearingSystems = null;
  }

  public static void SetFakeArcHearingSystem(RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystem arcHearingSystem)
  {
    FakeHearingSystems.FakeArcHearingSystem = arcHearingSystem;
  }

  /// <summary>
  /// ScanPageViewModel is a singleton that copies these fakes only in its constructor, so they must
  /// be set before it is first resolved; calling with no arguments stores an empty list rather than
  /// null.
  /// </summary>
  public static void SetFakeBleHearingSystems(params IDiscoveryResult[] bleHearingSystemFakes)
  {
    FakeHearingSystems.FakeBleHearingSystems = bleHearingSystemFakes.ToList();
  }
}
