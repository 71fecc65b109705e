using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// What an international documents-only shipment holds and where it was made.
    /// </summary>
    [Serializable]
    public class InternationalDocuments : ICloneable
    {
        [Description("Documents")]
        public bool IsEnabled { get; set; }

        [Description("Document Description")]
        public InternationalDocumentDescriptions DocumentType { get; set; }

        [Description("Country Of Manufacture")]
        public string CountryOfManufacture { get; set; }

        public InternationalDocuments()
        {
            DocumentType = InternationalDocumentDescriptions.NONE;
            CountryOfManufacture = "";
        }

        public InternationalDocuments CloneObject()
        {
            return (InternationalDocuments)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
