/*
 * Records which shipping documents are requested and how many copies of each. There is a bool flag
 * per document kind, paired with an int copy count for all but ShipmentManifest and
 * UserSelectedPrintedDocuments. Every property writes its backing field and then raises a change
 * notification under its own name. The constructor turns every flag off and sets every copy count
 * to 1, and CloneObject copies the object through the reflection-based DeepCopy.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class RequestedDocuments : BaseModel
    {
        /// <summary>
        /// Document flags, where false means not requested. The constructor writes these fields
        /// directly, so no change notifications fire during construction.
        /// </summary>
        private bool _OutboundConsignmentNote;
        private bool _OutboundCommericalInvoice;
        private bool _ShipmentManifest;
        private bool _ReturnCommercialInvoice;
        private bool _ReturnConsignmentNote;
        private bool _RalriNiaConsignmentNote;
        private bool _RalriNiaCommercialInvoice;
        private bool _SummaryManifest;
        private bool _DetailedManifest;
        private bool _PDFManifest;
        /// <summary>
        /// Copy counts for the flags above. No range is enforced, so zero or negative counts are
        /// stored as given.
        /// </summary>
        private int _OutboundConsignmentNoteCopies;
        private int _OutboundCommercialInvoiceCopies;
        private int _ReturnCommercialInvoiceCopies;
        private int _ReturnConsignmentNoteCopies;
        private int _RalriNiaCommercialInvoiceCopies;
        private int _RalriNiaConsignmentNoteCopies;
        private int _SummaryManifestCopies;
        private int _DetailedManifestCopies;
        private int _PDFManifestCopies;
        /// <summary>
        /// The Description attribute is on this private field, not on the
        /// UserSelectedPrintedDocuments property, so reading attributes from the property finds
        /// none.
        /// </summary>
        [Description("User-Selected Printed Documents")]
        private bool _UserSelectedPrintedDocuments;
        private bool _ACSDocument;
        private int _ACSDocumentCopies;

        /// <summary>
        /// Has no copy count, and this class does not link it to any other flag.
        /// </summary>
        public bool UserSelectedPrintedDocuments
        {
            get { return _UserSelectedPrintedDocuments; }
            set
            {
                _UserSelectedPrintedDocuments = value;
                OnPropertyChanged("UserSelectedPrintedDocuments");
            }

        }
        /// <summary>
        /// Setting a count does not switch on its document; flag and count are independent, so
        /// callers must set both.
        /// </summary>
        public int OutboundConsignmentNoteCopies
        {
            get { return _OutboundConsignmentNoteCopies; }
            set
            {
                _OutboundConsignmentNoteCopies = value;
                OnPropertyChanged("OutboundConsignmentNoteCopies");
            }

        }
        public int OutboundCommercialInvoiceCopies
        {
            get { return _OutboundCommercialInvoiceCopies; }
            set
            {
                _OutboundCommercialInvoiceCopies = value;
                OnPropertyChanged("OutboundCommercialInvoiceCopies");
            }

        }
        public int ReturnCommercialInvoiceCopies
        {
            get { return _ReturnCommercialInvoiceCopies; }
            set
            {
                _ReturnCommercialInvoiceCopies = value;
                OnPropertyChanged("ReturnCommercialInvoiceCopies");
            }

        }
        public int ReturnConsignmentNoteCopies
        {
            get { return _ReturnConsignmentNoteCopies; }
            set
            {
                _ReturnConsignmentNoteCopies = value;
                OnPropertyChanged("ReturnConsignmentNoteCopies");
            }

        }
        public int RalriNiaCommercialInvoiceCopies
        {
            get { return _RalriNiaCommercialInvoiceCopies; }
            set
            {
                _RalriNiaCommercialInvoiceCopies = value;
                OnPropertyChanged("RalriNiaCommercialInvoiceCopies");
            }

        }
        public int RalriNiaConsignmentNoteCopies
        {
            get { return _RalriNiaConsignmentNoteCopies; }
            set
            {
                _RalriNiaConsignmentNoteCopies = value;
                OnPropertyChanged("RalriNiaConsignmentNoteCopies");
            }

        }
        public int SummaryManifestCopies
        {
            get { return _SummaryManifestCopies; }
            set
            {
                _SummaryManifestCopies = value;
                OnPropertyChanged("SummaryManifestCopies");
            }

        }
        public int DetailedManifestCopies
        {
            get { return _DetailedManifestCopies; }
            set
            {
                _DetailedManifestCopies = value;
                OnPropertyChanged("DetailedManifestCopies");
            }

        }

        public int PDFManifestCopies
        {
            get { return _PDFManifestCopies; }
            set
            {
                _PDFManifestCopies = value;
                OnPropertyChanged("PDFManifestCopies");
            }

        }

        /// <summary>
        /// Manifest flags keep their copy counts while switched off, so turning one back on reuses
        /// the earlier count.
        /// </summary>
        public bool SummaryManifest
        {
            get { return _SummaryManifest; }
            set
            {
                _SummaryManifest = value;
                OnPropertyChanged("SummaryManifest");
            }

        }
        public bool DetailedManifest
        {
            get { return _DetailedManifest; }
            set
            {
                _DetailedManifest = value;
                OnPropertyChanged("DetailedManifest");
            }

        }
        public bool PDFManifest
        {
            get { return _PDFManifest; }
            set
            {
                _PDFManifest = value;
                OnPropertyChanged("PDFManifest");
            }

        }

        /// <summary>
        /// Return documents: each of these flags pairs with a count declared above.
        /// </summary>
        public bool ReturnCommercialInvoice
        {
            get { return _ReturnCommercialInvoice; }
            set
            {
                _ReturnCommercialInvoice = value;
                OnPropertyChanged("ReturnCommercialInvoice");
            }

        }
        public bool ReturnConsignmentNote
        {
            get { return _ReturnConsignmentNote; }
            set
            {
                _ReturnConsignmentNote = value;
                OnPropertyChanged("ReturnConsignmentNote");
            }

        }
        public bool RalriNiaConsignmentNote
        {
            get { return _RalriNiaConsignmentNote; }
            set
            {
                _RalriNiaConsignmentNote = value;
                OnPropertyChanged("RalriNiaConsignmentNote");
            }

        }
        public bool RalriNiaCommercialInvoice
        {
            get { return _RalriNiaCommercialInvoice; }
            set
            {
                _RalriNiaCommercialInvoice = value;
                OnPropertyChanged("RalriNiaCommercialInvoice");
            }

        }

        /// <summary>
        /// The ACS flag and count follow the same pattern and get the same constructor defaults.
        /// </summary>
        public bool ACSDocument
        {
            get { return _ACSDocument; }
            set
            {
                _ACSDocument = value;
                OnPropertyChanged("ACSDocument");
            }

        }
        public int ACSDocumentCopies
        {
            get { return _ACSDocumentCopies; }
            set
            {
                _ACSDocumentCopies = value;
                OnPropertyChanged("ACSDocumentCopies");
            }

        }
        

        /// <summary>
        /// A new request asks for no documents, yet any document later switched on already has a
        /// count of 1 unless that count is changed.
        /// </summary>
        public RequestedDocuments()
        {
            _UserSelectedPrintedDocuments = false;
            _ShipmentManifest = false;
            _OutboundConsignmentNote = false;
            _OutboundConsignmentNoteCopies = 1;
            _OutboundCommericalInvoice = false;
            _OutboundCommercialInvoiceCopies = 1;

            _RalriNiaCommercialInvoice = false;
            _RalriNiaCommercialInvoiceCopies = 1;
            _RalriNiaConsignmentNote = false;
            _RalriNiaConsignmentNoteCopies = 1;

            _ReturnCommercialInvoice = false;
            _ReturnCommercialInvoiceCopies = 1;
            _ReturnConsignmentNote = false;
            _ReturnConsignmentNoteCopies = 1;

            _SummaryManifest = false;
            _SummaryManifestCopies = 1;
            _DetailedManifest = false;
            _DetailedManifestCopies = 1;
            _PDFManifest = false;
            _PDFManifestCopies = 1;

            _ACSDocument = false;
            _ACSDocumentCopies = 1;
        }

        /// <summary>
        /// DeepCopy makes a new instance and copies every readable, writable public property
        /// through its setter. The properties declared here are bool or int, so they copy by value.
        /// </summary>
        public RequestedDocuments CloneObject()
        {
            return (RequestedDocuments)ReflectionCopy.DeepCopy(this);
        }
        /// <summary>
        /// Returns the same copy, typed as object.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }
        /// <summary>
        /// The string passed to OnPropertyChanged must equal the property name exactly, spelling
        /// included, so renaming a property means changing its string too.
        /// </summary>
        public bool OutboundCommericalInvoice
        {
            get { return _OutboundCommericalInvoice; }
            set
            {
                _OutboundCommericalInvoice = value;
                OnPropertyChanged("OutboundCommericalInvoice");
            }

        }
        /// <summary>
        /// Unlike the summary, detailed and PDF manifests, ShipmentManifest has no copy count.
        /// </summary>
        public bool ShipmentManifest
        {
            get { return _ShipmentManifest; }
            set
            {
                _ShipmentManifest = value;
                OnPropertyChanged("ShipmentManifest");
            }

        }

        public bool OutboundConsignmentNote
        {
            get { return _OutboundConsignmentNote; }
            set
            {
                _OutboundConsignmentNote = value;
                OnPropertyChanged("OutboundConsignmentNote");
            }

        }
    }

}
