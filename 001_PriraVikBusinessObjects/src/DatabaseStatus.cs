using System;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// The outcome of a database call: whether it succeeded, the key of the row it touched, a
    /// message for the user and the technical detail of a failure.
    /// </summary>
    [Serializable]
    public class DatabaseStatus
    {
        public bool Status { get; set; }
        public string ID { get; set; }
        public string Message { get; set; }
        public string DetailedError { get; set; }

        public DatabaseStatus(bool status)
            : this(status, "", "", "")
        {
        }

        public DatabaseStatus(bool status, string message, string detailedError)
            : this(status, "", message, detailedError)
        {
        }

        public DatabaseStatus(bool status, string id, string message, string detailedError)
        {
            Status = status;
            ID = id ?? "";
            Message = message ?? "";
            DetailedError = detailedError ?? "";
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
