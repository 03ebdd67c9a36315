/*
 * Settings callbacks that receive the subsystem and the Entities.Settings entity after a load or
 * after a save.
 */
using Solridex.InScribe.Subsystems.Database.Entities;

using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Settings
{
    public interface ISettingsSubsystemSink
    {
      Task SettingsLoadedAsync(SettingsSubsystem settingsSubsystem, Entities.Settings settings);

      Task SettingsSavedAsync(SettingsSubsystem settingsSubsystem, Entities.Settings settings);
    }
}
