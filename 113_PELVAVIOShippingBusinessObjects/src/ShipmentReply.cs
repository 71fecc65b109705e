using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects.Models;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// Shipment Reply Object 
    /// Relates BusinessLogic with the presentation layer
    /// </summary>
    [Serializable]
    public class ShipmentReply
    {
        /// <summary>
        /// Returns the messages from PriraVik in raw format
        /// </summary>
        [Obsolete("Please use the new ReplyMessages property")]
        public List<string> Messages
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the messages from PriraVik in an easier format to handle in list format
        /// </summary>
        public List<PELVAVIOMessage> ReplyMessages
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the status of the operation, good or error
        /// </summary>
        [Obsolete("Please set the Error property to true if there's an error.")]
        public ShipmentStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the consignment number
        /// </summary>
        public string ConsignmentNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the shipment reprsentation of the shipment
        /// </summary>
        public Shipment Shipment
        {
            get;
            set;
        }

        /// <summary>
        /// Returns if there was an error or not with the reply. Must be set in all replies.
        /// </summary>
        public bool Error
        {
            get;
            set;
        }

        /// <summary>
        /// If there's an error, the UI does not show it if this flag is set to true. Prevents double error messages.
        /// </summary>
        public bool DoNotDisplayError
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a rate reply for the shipment
        /// </summary>
        public RateReply RateReply
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a Return Shipment reply
        /// </summary>
        public ReturnReply ReturnReply
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ShipmentReply()
        {
            // Defaults: no shipment, empty message lists and Error false. The obsolete Status
            // starts as ERROR, so it does not track Error.
            Shipment = null;
            Messages = new List<string>();
            Status = ShipmentStatus.ERROR;
            ConsignmentNumber = "";
            ReplyMessages = new List<PELVAVIOMessage>();
            Error = false;
            ReturnReply = new ReturnReply();
            RateReply = new RateReply();
            DoNotDisplayError = false;
        }

        /// <summary>
        /// Formats the raw messages returned from PriraVik
        /// </summary>
        [Obsolete("Please use the new FormattedReplyMessage method")]
        public string FormattedMessage
        {
            // Each raw message is followed by a newline, trailing one included; a null list gives
            // an empty string.
            get
            {
                string formatted = "";
                if (Messages != null)
                {
                    foreach (string m in Messages)
                        formatted += m + Environment.NewLine;
                }
                return formatted;
            }
        }

        /// <summary>
        /// Formats the messages returned from PriraVik
        /// </summary>
        /// <returns></returns>
        public string FormattedReplyMessage()
        {
            string formatted = "";
            if (ReplyMessages != null && ReplyMessages.Count > 0)
            {
                foreach (PELVAVIOMessage m in ReplyMessages)
                {
                    // Each line reads "Type: Message" followed by a newline; no messages gives an
                    // empty string.
                    formatted += m.Type.ToString() + ": " + m.Message + Environment.NewLine;
                }
            }
            return formatted;
        }

        /// <summary>
        /// Returns the formatted reply message, only the messages matching the messageType
        /// </summary>
        /// <param name="messageType"></param>
        /// <returns></returns>
        public string FormattedReplyMessage(MessageType messageType)
        {
            string formatted = "";

            if (ReplyMessages != null && ReplyMessages.Count > 0)
            {
                // Filtered to one message type. FindAll returns an empty list when nothing
                // matches, so the result is then an empty string.
                var results = ReplyMessages.FindAll(k => k.Type == messageType);

                if (results != null && results.Count > 0)
                {
                    foreach (PELVAVIOMessage m in results)
                    {
                        formatted += m.Type.ToString() + ": " + m.Message + Environment.NewLine;
                    }
                }
            }
            return formatted;
        }
    }
}
