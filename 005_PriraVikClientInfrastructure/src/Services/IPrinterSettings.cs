/*
 * Exposes the printer settings and a way to reload them.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IPrinterSettings
    {
        Settings.Printers Printers { get; }
        void Reload();
    }
}
