/*
 * Contract for sending notifications and messages to FACTOR, some tied to a meter, with a settable
 * flag that enables uploads.
 */
using System.Threading.Tasks;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.RateValidation.Services
{
    public interface IUploadStatusToFactor
    {
        Task<bool> SendNotificationToFactor(string message, string typeCode, string meter);
        void SendNotificationToFactor(string message);
        Task<string> SendMessageAsync(string data, string meter = "");
        bool UploadEnabled { get; set; }
    }
}
