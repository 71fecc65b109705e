/*
 * Immutable result of a network operation: a success flag and a message, set only by the
 * constructor and exposed through read-only properties.
 */
using System.Data.Entity;
using System.Xml.Serialization;

namespace PriraVik.Desktop.TransEdit.Models
{
    public class NetworkStatus
    {
        private string message;
        private bool success;
        public string Message
        {
            get
            {
                return message;
            }
        }

        public bool Success
        {
            get
            {
                return success;
            }
        }

        /// <summary>
        /// The argument order is the flag first, then the message.
        /// </summary>
        public NetworkStatus(bool suc, string msg)
        {
            message = msg;
            success = suc;
        }
    }
}
