/*
 * Output object for one batch row: the created Sender on success, plus the row's error flag and
 * message, which ProcessItem copies from its reply.
 */
using PriraVik.BusinessObjects;

namespace PriraVik.Data.SQLProvider.Models
{
    public class SenderReply
    {
        public BusinessObjects.Sender Sender { get; set; }
        public bool Error { get; set; }
        public string Message { get; set; }

        public SenderReply() {
            Error = false;
            Message = "";
            Sender = new BusinessObjects.Sender();
        }
    }
}
