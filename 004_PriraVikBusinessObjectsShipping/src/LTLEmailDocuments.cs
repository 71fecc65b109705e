using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Which LTL freight documents are e-mailed and to whom.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class LTLEmailDocuments : SpecialServicesBaseObject, ICloneable
    {
        [Description("Documents To Email")]
        public LTLDocumentsToEmail DocumentsToEmail { get; set; }

        [Description("Email Documents To")]
        public LTLEmailDocumentsToFlags EmailDocumentsToFlags { get; set; }

        [Description("Sender Email")]
        public string SenderEmail { get; set; }

        [Description("Recipient Email")]
        public string RecipientEmail { get; set; }

        [Description("Third Party Email")]
        public string ThirdPartyEmail { get; set; }

        [Description("Broker Email")]
        public string BrokerEmail { get; set; }

        [Description("Other Email")]
        public string OtherEmail { get; set; }

        public LTLEmailDocuments()
            : base("LTL Email Documents")
        {
            DocumentsToEmail = new LTLDocumentsToEmail();
            EmailDocumentsToFlags = new LTLEmailDocumentsToFlags();
            SenderEmail = "";
            RecipientEmail = "";
            ThirdPartyEmail = "";
            BrokerEmail = "";
            OtherEmail = "";
        }

        public LTLEmailDocuments CloneObject()
        {
            LTLEmailDocuments clone = (LTLEmailDocuments)MemberwiseClone();
            clone.DocumentsToEmail = (LTLDocumentsToEmail)DocumentsToEmail.Clone();
            clone.EmailDocumentsToFlags = (LTLEmailDocumentsToFlags)EmailDocumentsToFlags.Clone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
