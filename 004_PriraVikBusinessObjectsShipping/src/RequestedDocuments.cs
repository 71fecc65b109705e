using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The customs documents printed with an international shipment, and the letterhead and
    /// signature images put on them.
    /// </summary>
    [Serializable]
    public class RequestedDocuments : ICloneable
    {
        [Description("Commercial Invoice")]
        public bool CommercialInvoice { get; set; }

        [Description("Pro Forma Invoice")]
        public bool ProformaInvoice { get; set; }

        [Description("Certificate Of Origin")]
        public bool CertificateOfOrigin { get; set; }

        [Description("NAFTA Certificate Of Origin")]
        public bool NAFTACOO { get; set; }

        [Description("Shipment Detail")]
        public bool ShipmentDetail { get; set; }

        [Description("Document Images")]
        public DocumentImageSettings PrinterSettings { get; set; }

        public RequestedDocuments()
        {
            PrinterSettings = new DocumentImageSettings();
        }

        public RequestedDocuments CloneObject()
        {
            RequestedDocuments r = (RequestedDocuments)MemberwiseClone();
            r.PrinterSettings = (DocumentImageSettings)PrinterSettings.Clone();
            return r;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }

    /// <summary>
    /// The digital letterhead and signature images printed on customs documents, each with the
    /// flag that says whether it is used.
    /// </summary>
    [Serializable]
    public class DocumentImageSettings : ICloneable
    {
        [Description("Use Digital Letterhead")]
        public bool DigitalLetterHeadImageToBeUsed { get; set; }

        [Description("Digital Letterhead Image")]
        public string DigitalLetterHeadImagePath { get; set; }

        [Description("Use Digital Signature")]
        public bool DigitialSignatureImageToBeUsed { get; set; }

        [Description("Digital Signature Image")]
        public string DigitalSignatureImagePath { get; set; }

        public DocumentImageSettings()
        {
            DigitalLetterHeadImagePath = "";
            DigitalSignatureImagePath = "";
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
