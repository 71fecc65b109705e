/*
 * Collects the result of a request, namely consignment numbers, an error flag and typed messages,
 * and turns the messages into text with one line per message, either all of them or only those of
 * one type.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class ReturnReply
    {
        #region Constructor

        public ReturnReply()
        {
            this.ConsignmentNumbers = new List<string>();
            this.ReplyMessages = new List<PELVAVIOMessage>();
            // Error starts false and both lists start empty, so a new reply reads as having no
            // result and no messages.
            this.Error = false;
        }

        #endregion

        #region Properties

        public List<PELVAVIOMessage> ReplyMessages { get; set; }
        public List<string> ConsignmentNumbers { get; set; }
        public bool Error { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Each message becomes its Type name, a colon and space, then its text and
        /// Environment.NewLine, in list order; a null or empty list gives an empty string. A
        /// message of type T with text X becomes "T: X" followed by a newline.
        /// </summary>
        public string FormattedReplyMessage()
        {
            string returnString = "";
            if (this.ReplyMessages != null
             && this.ReplyMessages.Count > 0)
            {
                foreach (PELVAVIOMessage message in this.ReplyMessages)
                {
                    returnString += message.Type.ToString() + ": " + message.Message + Environment.NewLine;
                }
            }
            return returnString;
        }
        /// <summary>
        /// Returns all of the messages that match the specified type
        /// </summary>
        /// <param name="messageType"></param>
        /// <returns></returns>
        public string FormattedReplyMessage(MessageType messageType)
        {
            string returnString = "";
            if (this.ReplyMessages != null
             && this.ReplyMessages.Count > 0)
            {
                // FindAll keeps list order, so the text lists matching messages in the order they
                // were added; no match gives an empty string.
                List<PELVAVIOMessage> matchingMessages = this.ReplyMessages.FindAll(k => k.Type == messageType);
                if (matchingMessages != null
                 && matchingMessages.Count > 0)
                {
                    foreach (PELVAVIOMessage m in matchingMessages)
                    {
                        returnString += m.Type.ToString() + ": " + m.Message + Environment.NewLine;
                    }
                }
            }
            return returnString;
        }
        #endregion
    }
}
