using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Provides an abstract service for showing a message box.  Different implementation
    /// for WPF and workflow
    /// </summary>
    public interface IMessageBoxService
    {
        MessageBoxResult Show(string title, string message, MessageBoxTypes type);
    }
}
