/*
 * Holds a settings path that callers can both read and replace.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface ILocalSettingsPath
    {
        string SettingsPath { get; set; }
    }
}
