/*
 * Translates a restore level into a settings implementation level. UserRestore gives LocalMachine
 * and DefaultRestore gives Default. Every other value, including any enum member added later,
 * falls through to Roaming.
 */
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.BackupRestore
{
    public static class Extensions
    {
        public static SettingsImplementationLevel ToSettingsImplementationLevel(this RestoreLevel restoreLevel)
        {
            switch (restoreLevel)
            {
                case RestoreLevel.UserRestore:
                    return SettingsImplementationLevel.LocalMachine;
                case RestoreLevel.DefaultRestore:
                    return SettingsImplementationLevel.Default;
            }
            return SettingsImplementationLevel.Roaming;
        }
    }
}
