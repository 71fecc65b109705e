/*
 * View model contract exposing one settable Message string.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Client.ViewModels
{
    public interface IMessageViewModel : IViewModel
    {
        string Message { get; set; }
    }
}
