namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// Flat form behind the LTL e-mail documents popup: the addresses, the documents to send and
    /// who receives them. OK copies it into PriraVik.BusinessObjects.Shipping.LTLEmailDocuments.
    /// </summary>
    public class LTLEmailDocuments
    {
        public string SenderEmail { get; set; } = "";
        public string RecipientEmail { get; set; } = "";
        public string ThirdPartyEmail { get; set; } = "";
        public string BrokerEmail { get; set; } = "";
        public string OtherEmail { get; set; } = "";

        public bool BOL { get; set; }
        public bool FreightLabel { get; set; }
        public bool CustomsDocuments { get; set; }

        public bool SenderFlag { get; set; }
        public bool RecipientFlag { get; set; }
        public bool ThirdPartyFlag { get; set; }
        public bool BrokerFlag { get; set; }
        public bool OtherFlag { get; set; }
    }
}
