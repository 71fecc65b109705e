using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The international part of the shipping screen: documents or commodities, the document
    /// described, the commercial invoice, the export filing, the documents to print with their
    /// letterhead and signature images, and the electronic trade documents to upload.
    /// </summary>
    public class International : PriraVik.BusinessObjects.Shipping.BaseModel
    {
        private bool _Commodities = true;
        private bool _Documents;
        private InternationalDocument _Document = new InternationalDocument();
        private CommercialInvoice _CommercialInvoice = new CommercialInvoice();
        private SEDEEI _EEI = new SEDEEI();
        private RequestedDocuments _PrintedDocuments = new RequestedDocuments();
        private ImageItem _DigitalLetterhead;
        private ImageItem _DigitalSignature;
        private ElectronicTradeDocuments _ETD = new ElectronicTradeDocuments();

        public bool Commodities { get { return _Commodities; } set { _Commodities = value; OnPropertyChanged("Commodities"); } }
        public bool Documents { get { return _Documents; } set { _Documents = value; OnPropertyChanged("Documents"); } }
        public InternationalDocument Document { get { return _Document; } set { _Document = value; OnPropertyChanged("Document"); } }
        public CommercialInvoice CommercialInvoice { get { return _CommercialInvoice; } set { _CommercialInvoice = value; OnPropertyChanged("CommercialInvoice"); } }
        public SEDEEI EEI { get { return _EEI; } set { _EEI = value; OnPropertyChanged("EEI"); } }
        public RequestedDocuments PrintedDocuments { get { return _PrintedDocuments; } set { _PrintedDocuments = value; OnPropertyChanged("PrintedDocuments"); } }
        public ImageItem DigitalLetterhead { get { return _DigitalLetterhead; } set { _DigitalLetterhead = value; OnPropertyChanged("DigitalLetterhead"); } }
        public ImageItem DigitalSignature { get { return _DigitalSignature; } set { _DigitalSignature = value; OnPropertyChanged("DigitalSignature"); } }
        public ElectronicTradeDocuments ETD { get { return _ETD; } set { _ETD = value; OnPropertyChanged("ETD"); } }

        /// <summary>
        /// The shipment's international part as the engines take it.
        /// </summary>
        public PriraVik.BusinessObjects.Shipping.International GetInternationalObject()
        {
            var i = new PriraVik.BusinessObjects.Shipping.International();
            i.IsEnabled = true;
            i.DocumentOrCommodity = Documents ? InternationalCommodityType.Document : InternationalCommodityType.Commodities;
            i.Document.DocumentType = Document.DocumentType;
            i.Document.IsEnabled = Documents;
            if (Document.Country != null) i.Document.CountryOfManufacture = Document.Country.Code;
            i.CommercialInvoice = CommercialInvoice.GetCIObject();
            i.EEI = EEI.CloneObject();
            i.RequestedDocuments = PrintedDocuments.CloneObject();
            i.RequestedDocuments.PrinterSettings.DigitalLetterHeadImageToBeUsed = DigitalLetterhead != null && !string.IsNullOrEmpty(DigitalLetterhead.Path);
            if (i.RequestedDocuments.PrinterSettings.DigitalLetterHeadImageToBeUsed) i.RequestedDocuments.PrinterSettings.DigitalLetterHeadImagePath = DigitalLetterhead.Path;
            i.RequestedDocuments.PrinterSettings.DigitialSignatureImageToBeUsed = DigitalSignature != null && !string.IsNullOrEmpty(DigitalSignature.Path);
            if (i.RequestedDocuments.PrinterSettings.DigitialSignatureImageToBeUsed) i.RequestedDocuments.PrinterSettings.DigitalSignatureImagePath = DigitalSignature.Path;
            i.ElectronicTradeDocuments = ETD.CloneObject();
            return i;
        }
    }

    /// <summary>
    /// The document an international documents shipment describes, and its country.
    /// </summary>
    public class InternationalDocument : PriraVik.BusinessObjects.Shipping.BaseModel
    {
        private InternationalDocumentDescriptions _DocumentType;
        private Country _Country;

        public InternationalDocumentDescriptions DocumentType { get { return _DocumentType; } set { _DocumentType = value; OnPropertyChanged("DocumentType"); } }
        public Country Country { get { return _Country; } set { _Country = value; OnPropertyChanged("Country"); } }
    }
}
