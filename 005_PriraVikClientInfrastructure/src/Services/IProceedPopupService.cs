/*
 * Shows a message and caption and returns whether to proceed.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IProceedPopupService
    {
        bool GetProceedStatus(string message, string caption);
    }
}
