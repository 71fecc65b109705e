/*
 * Settings context: the implementation level plus the machine and user names, all settable.
 */
namespace PriraVik.Client.Infrastructure.Settings
{
    public interface ISettingsContext
    {
        SettingsImplementationLevel ImplementationLevel { get; set; }
        string MachineName { get; set; }
        string UserName { get; set; }
    }
}
