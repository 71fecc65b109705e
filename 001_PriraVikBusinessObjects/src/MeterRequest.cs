using System;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// What is sent to register a web-services user and meter for an account: the billing and
    /// subscriber addresses and the subscriber's contact data. TestMeter asks for a test meter.
    /// </summary>
    [Serializable]
    public class MeterRequest
    {
        public string AccountNumber { get; set; }

        public Address Billing { get; set; }

        public Address Subscriber { get; set; }

        public string Company { get; set; }

        public string Contact { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public EmailAddress EmailAddress { get; set; }

        public Telephone PhoneNumber { get; set; }

        public bool TestMeter { get; set; }

        public MeterRequest()
        {
            AccountNumber = "";
            Billing = new Address();
            Subscriber = new Address();
            Company = "";
            Contact = "";
            FirstName = "";
            LastName = "";
            EmailAddress = new EmailAddress();
            PhoneNumber = new Telephone();
            TestMeter = false;
        }
    }

    /// <summary>
    /// The result of a meter request: on success the user key, password, meter number and
    /// location code; on failure Error and the server's messages.
    /// </summary>
    [Serializable]
    public class MeterReply
    {
        public bool Error { get; set; }

        public string Messages { get; set; }

        public string Key { get; set; }

        public string Password { get; set; }

        public string Meter { get; set; }

        public string PriraVikLocationCode { get; set; }

        public MeterReply()
        {
            Error = false;
            Messages = "";
            Key = "";
            Password = "";
            Meter = "";
            PriraVikLocationCode = "";
        }
    }
}
