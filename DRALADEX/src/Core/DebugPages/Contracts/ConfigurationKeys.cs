/*
 * Declares one boolean configuration key, built from two nameof strings with a default of false.
 */
using Component.Contracts.Models;
using DRALADEX.Core.DebugPages.Contracts;

namespace DRALADEX.Core.DebugPages.Contracts;

public static class ConfigurationKeys
{
    private const string FakeHearingSystem = nameof(FakeHearingSystem);

    public static readonly ConfigurationKey<bool> FakeHearingSystemEnabled = new(FakeHearingSystem, nameof(FakeHearingSystemEnabled), false);
}
