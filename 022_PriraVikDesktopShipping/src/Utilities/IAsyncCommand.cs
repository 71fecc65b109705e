/*
 * Adds to ICommand an ExecuteAsync method that returns an awaitable Task.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace PriraVik.Desktop.Shipping.Utilities
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync(object parameter);
    }
}
