/*
 * Message text paired with a status marking it as an error or an ordinary message; new instances
 * start as an empty ordinary message.
 */
namespace PriraVik.Client.Infrastructure.Modules
{
    public class ModuleInstallationStatus
    {
        public enum MessageStatus
        {
            Error,
            Message
        }

        public string Message { get; set; }
        public MessageStatus Status { get; set; }

        public ModuleInstallationStatus()
        {
            Message = "";
            Status = ModuleInstallationStatus.MessageStatus.Message;
        }
    }
}
