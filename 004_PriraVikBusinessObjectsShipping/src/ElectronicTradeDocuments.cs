using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The trade documents sent electronically with an international shipment instead of on paper.
    /// </summary>
    [Serializable]
    public class ElectronicTradeDocuments : ICloneable
    {
        [Description("Electronic Trade Documents")]
        public bool IsEnabled { get; set; }

        [Description("Documents")]
        public List<ElectronicTradeDocument> Documents { get; set; }

        public ElectronicTradeDocuments()
        {
            Documents = new List<ElectronicTradeDocument>();
        }

        public ElectronicTradeDocuments CloneObject()
        {
            ElectronicTradeDocuments d = new ElectronicTradeDocuments();
            d.IsEnabled = IsEnabled;
            foreach (ElectronicTradeDocument document in Documents)
                d.Documents.Add(document.CloneObject());
            return d;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }

    /// <summary>
    /// One electronic trade document: its kind, whether it is generated or uploaded, and the file
    /// and ID of an uploaded one.
    /// </summary>
    [Serializable]
    public class ElectronicTradeDocument : ICloneable
    {
        [Description("Document Type")]
        public ElectronicTradeDocumentType DocumentType { get; set; }

        [Description("Generation Type")]
        public ElectronicTradeDocumentsGenerationTypes DocumentGenerationType { get; set; }

        /// <summary>
        /// The same value as DocumentGenerationType.
        /// </summary>
        [XmlIgnore]
        public ElectronicTradeDocumentsGenerationTypes GenerationType
        {
            get { return DocumentGenerationType; }
            set { DocumentGenerationType = value; }
        }

        [Description("Document ID")]
        public string DocumentID { get; set; }

        [Description("Document Path")]
        public string DocumentPath { get; set; }

        [Description("Wait For Upload Confirmation")]
        public bool WaitForUploadConfirmation { get; set; }

        public ElectronicTradeDocument()
        {
            DocumentType = ElectronicTradeDocumentType.None;
            DocumentID = "";
            DocumentPath = "";
        }

        public ElectronicTradeDocument CloneObject()
        {
            return (ElectronicTradeDocument)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
