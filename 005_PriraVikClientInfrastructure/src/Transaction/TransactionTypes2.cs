using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Transaction
{
    /// <summary>
    /// A transaction store to save, for the sender or globally; GUID names the screen that asked.
    /// </summary>
    public class TransactionStoreSavePayload
    {
        public string GUID { get; set; }
        public TransacationStore Store { get; set; }
        public bool Save { get; set; }
    }
}

namespace PriraVik.Client.Infrastructure.Transaction
{
    /// <summary>
    /// The reply to a meter (account registration) request: the meter, key and password given,
    /// the location code, the services registered, and the messages and notifications.
    /// </summary>
    public class MeterReply
    {
        public MeterReply()
        {
            Meter = "";
            Key = "";
            Password = "";
            PriraVikLocationCode = "";
            Messages = "";
            Notifications = new List<string>();
            RegisterServices = new List<string>();
        }

        public bool Error { get; set; }
        public string Meter { get; set; }
        public string Key { get; set; }
        public string Password { get; set; }
        public string PriraVikLocationCode { get; set; }
        public string Messages { get; set; }
        public List<string> Notifications { get; set; }
        public List<string> RegisterServices { get; set; }

        public string NotificationsToString()
        {
            return string.Join(System.Environment.NewLine, Notifications);
        }
    }

    /// <summary>
    /// The reply to a child meter request to an FSMS server.
    /// </summary>
    public class FSMSMeterReply
    {
        public FSMSMeterReply()
        {
            MeterNumber = "";
            Message = "";
            Messages = new List<string>();
        }

        public bool Error { get; set; }
        public string MeterNumber { get; set; }
        public string Message { get; set; }
        public List<string> Messages { get; set; }
        public PriraVik.BusinessObjects.Sender Sender { get; set; }
        public PriraVik.BusinessObjects.FSMSServer Server { get; set; }
    }
}
