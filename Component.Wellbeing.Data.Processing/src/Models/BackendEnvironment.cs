/*
 * Names the two backend environments, Production and Staging.
 */
namespace Component.Wellbeing.Data.Processing.Models;
public enum BackendEnvironment
{
    Production,
    Staging
}
