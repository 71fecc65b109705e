/*
 * Carries the options for closing consignments into a manifest: which consignments or manifest to
 * close, whether to upload and save EDI, and which manifests and ACS documents to print and in how
 * many copies. Clone and CloneObject both return the object built by ReflectionCopy.DeepCopy.
 */
using System;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class CloseRequest : ICloneable
    {
        public List<string> ConsignmentNumbers { get; set; }
        public string ManifestID { get; set; }
        public CloseMethodType CloseMethod { get; set; }
        public bool UploadEDI { get; set; }
        public bool PrintSummaryManifest { get; set; }
        public bool PrintDetailManifest { get; set; }
        public bool SaveEDIFile { get; set; }
        public string SaveEDIFileFolder { get; set; }
        public bool PrintPDF417Manifest { get; set; }
        public int SummarymanifestCopies { get; set; }
        public int DetailedManifestCopies { get; set; }
        public int PDFManifestCopies { get; set; }
        public int ACSDocumentCopies { get; set; }
        public bool PrintACSDocument { get; set; }
        public Enums.PDF417FormatOptionType PDF417Type { get; set; }

        /// <summary>
        /// Defaults close by consignment number with an empty list, upload EDI, print and save
        /// nothing, and set one copy of each document, so a caller only sets what differs.
        /// </summary>
        public CloseRequest()
        {
            ConsignmentNumbers = new List<string>();
            ManifestID = "";
            CloseMethod = CloseMethodType.ConsignmentNumbers;
            UploadEDI = true;
            PrintSummaryManifest = false;
            PrintDetailManifest = false;
            PrintPDF417Manifest = false;
            SaveEDIFile = false;
            SaveEDIFileFolder = @"C:\";
            SummarymanifestCopies = 1;
            DetailedManifestCopies = 1;
            PDFManifestCopies = 1;
            PDF417Type = Enums.PDF417FormatOptionType.None;
            PrintACSDocument = false;
            ACSDocumentCopies = 1;
        }

        /// <summary>
        /// Delegates to the typed CloneObject, so ICloneable callers and typed callers get the same
        /// kind of copy.
        /// </summary>
        public object Clone()
        {
            return this.CloneObject();
        }

        public CloseRequest CloneObject()
        {
            return (CloseRequest)ReflectionCopy.DeepCopy(this);
        }
    }
}
