using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A message a shipping transaction returns: its kind, the carrier's code and text, and the
    /// package it concerns (0 for the whole shipment).
    /// </summary>
    [Serializable]
    public class Message : ICloneable
    {
        [Description("Message Type")]
        public MessageType Type { get; set; }

        [Description("Code")]
        public string Code { get; set; }

        [Description("Text")]
        public string Text { get; set; }

        [Description("Package Number")]
        public int PackageNumber { get; set; }

        public Message()
        {
            Type = MessageType.Informational;
            Code = "";
            Text = "";
        }

        public Message(MessageType type, string text, string code, int packageNumber)
        {
            Type = type;
            Text = text ?? "";
            Code = code ?? "";
            PackageNumber = packageNumber;
        }

        public Message CloneObject()
        {
            return (Message)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }

        /// <summary>
        /// "Code: Text", or the text alone when there is no code.
        /// </summary>
        public string ToStringWithoutPackagNo
        {
            get
            {
                if (string.IsNullOrEmpty(Code))
                    return Text;
                return Code + ": " + Text;
            }
        }

        /// <summary>
        /// The message with the package it concerns, e.g. "Package 2: 1234: Invalid weight";
        /// without the package part when PackageNumber is 0 or less.
        /// </summary>
        public override string ToString()
        {
            if (PackageNumber > 0)
                return "Package " + PackageNumber + ": " + ToStringWithoutPackagNo;
            return ToStringWithoutPackagNo;
        }
    }
}
