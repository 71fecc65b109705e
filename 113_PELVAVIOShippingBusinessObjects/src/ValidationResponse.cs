/*
 * Collects the messages produced by a validation step and joins their non-empty texts into one
 * newline-separated string for display. Each message pairs a fixed text with a MessageType.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PriraVik.DataHelper;
using PriraVik.DataHelper.Enums;
using System.Xml.XPath;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable]
    public class ValidationResponse
    {
        public List<PELVAVIOMessage> Messages { get; set; }
        public String FormattedMessages
        {
            get
            {
                string s = "";
                if (Messages != null)
                {
                    // Null or empty message texts are skipped, and every kept text is followed by
                    // a newline. For example, messages "A" and "B" give "A", newline, "B",
                    // newline, while a null or empty list gives "".
                    foreach (PELVAVIOMessage m in Messages)
                    {
                        if (!string.IsNullOrEmpty(m.Message))
                            s += m.Message + System.Environment.NewLine;
                    }
                }

                return s;
            }
        }

        public ValidationResponse()
        {
            Messages = new List<PELVAVIOMessage>();
        }
    }

    [Serializable]
    public class PELVAVIOMessage
    {
        public MessageType Type { get; set; }
        /// <summary>
        /// The text is read-only and can only be set by a constructor. The parameterless
        /// constructor gives an empty text and MessageType.None.
        /// </summary>
        public string Message { get; }

        public PELVAVIOMessage()
        {
            Message = string.Empty;
            Type = MessageType.None;
        }

        public PELVAVIOMessage(string message, MessageType ty = MessageType.None)
        {
            Type = ty;
            Message = message;
        }
    }
}
