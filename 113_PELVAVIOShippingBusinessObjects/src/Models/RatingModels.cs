using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// class that wraps the rates with the rate status and any messages for debugging purposes
    /// </summary>
    public class RateReply
    {
        /// <summary>
        /// Whether or not we were able to get rates
        /// </summary>
        public bool Rated { get; set; }

        /// <summary>
        /// list of messages returned by the rating engine
        /// </summary>
        public List<PELVAVIOMessage> ReplyMessages { get; set; }

        /// <summary>
        /// Rates wrapper containing the objects and any useful methods for using them
        /// </summary>
        public Rates Rates { get; set; }
        /// <summary>
        /// true if we ended in error when trying to rate the package
        /// </summary>
        public bool Error { get; set; }

        /// <summary>
        /// A new reply starts as not rated and not in error, with an empty Rates object and an
        /// empty message list, so the format methods are safe to call at once.
        /// </summary>
        public RateReply()
        {
            Rated = false;
            Rates = new Rates();
            ReplyMessages = new List<PELVAVIOMessage>();
            Error = false;

        }

        /// <summary>
        /// returns a string joining type:message so developers can see a rollup of any messages returned
        /// </summary>
        /// <returns>string with messages delimited by CRLF</returns>
        public string FormattedReplyMessage()
        {
            string formattedMsg = "";
            // A null or empty message list gives an empty string, never null.
            if(ReplyMessages != null && ReplyMessages.Count > 0)
            {
                foreach(PELVAVIOMessage m in ReplyMessages)
                {
                    // Each line reads as Type, a colon and a space, then the message; for example,
                    // a type Error with the message "Bad zip" gives "Error: Bad zip" and a
                    // newline, and the string ends with a trailing newline.
                    formattedMsg += m.Type.ToString() + ": " + m.Message + Environment.NewLine;
                }
            }
            return formattedMsg;
        }


        /// <summary>
        /// returns a string joining type:message so developers can see a rollup of any messages returned of the type passed in
        /// </summary>
        /// <param name="messageType">the type of message we are interested in retrieving</param>
        /// <returns>string with messages delimited by CRLF</returns>
        public string FormattedReplyMessage(MessageType messageType)
        {
            string formattedMsg = "";
            if (ReplyMessages != null && ReplyMessages.Count > 0)
            {
                // FindAll returns an empty list when nothing matches, so the null check never
                // changes the result.
                List<PELVAVIOMessage> specificMsgs = ReplyMessages.FindAll(m => m.Type == messageType);
                if (specificMsgs != null && specificMsgs.Count>0)
                {
                    foreach (PELVAVIOMessage m in specificMsgs)
                    {
                        // In this overload, the type and the message are joined with no separator,
                        // unlike the overload above.
                        formattedMsg += m.Type.ToString() + m.Message +  Environment.NewLine;
                    }
                }
            }
            return formattedMsg;
        }
    }

}
