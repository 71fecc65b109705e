/*
 * Describes one article in a shipment: its code and description, quantity, weight and value,
 * customs classification, dangerous-goods fields and customs documents. The three document
 * properties raise OnPropertyChanged through the base class when replaced, while the plain
 * auto-properties do not. Validate checks the code, description and origin country. SelfClearance
 * reports whether any customs document carries a number. IntegrationArticle copies the article's
 * values into a PELVAVIOIntegrationArticle tied to a package number.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Authentication;
using System;
using System.ComponentModel;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class PELVAVIOArticle : BaseSpecialService
    {
        /// <summary>
        /// DatabaseID, UserID and GroupID are public fields rather than properties, so reflection
        /// that enumerates only properties will not see them.
        /// </summary>
        public Int32? DatabaseID;

        [Description("Code")]
        public string Code { get; set; }

        [Description("Description")]
        public string Description { get; set; }

        [Description("Quantity")]
        public Int32 Quantity { get; set; }

        [Description("Item Weight")]
        public Double ItemWeight { get; set; }

        [Description("Item Value")]
        public PELVAVIOMoney ItemValue { get; set; }

        [Description("Harmonized Code")]
        public string HarmonizedCode { get; set; }

        [Description("Origin Country Code")]
        public string OriginCountryCode { get; set; }

        [Description("Export License Number")]
        public PriraVik.BusinessObjects.ExportLicense ExportLicense { get; set; }

        [Description("UNNumber")]
        public string UNNumber { get; set; }

        [Description("Packing Group")]
        public string PackingGroup { get; set; }

        [Description("Invoice Description1")]
        public String InvoiceDescription1 { get; set; }

        [Description("Invoice Description2")]
        public String InvoiceDescription2 { get; set; }

        [Description("Invoice Description3")]
        public String InvoiceDescription3 { get; set; }

        [Description("Certificate Of Origin")]
        private CertificateOfOriginDocument _CertificateOfOrigin;
        public CertificateOfOriginDocument CertificateOfOrigin
        {
            get { return _CertificateOfOrigin; }
            set
            {
                _CertificateOfOrigin = value;
                OnPropertyChanged("CertificateOfOrigin");
            }
        }

        private ExportDeclarationDocument _ExportDeclaration;
        [Description("Export Declaration")]
        public ExportDeclarationDocument ExportDeclaration
        {
            get { return _ExportDeclaration; }
            set
            {
                _ExportDeclaration = value;
                OnPropertyChanged("ExportDeclaration");
            }
        }
        private MRNDocument _TMRN;
        [Description("T-DOC/MRN")]
        public MRNDocument TMRN
        {
            get { return _TMRN; }
            set
            {
                _TMRN = value;
                OnPropertyChanged("TMRN");
            }
        }

        [Description("EMRN")]
        public String EMRN { get; set; }

        [Description("NOTIMPORTABLE")]
        public PELVAVIOMoney CustomsValue { get; set; }

        [Description("NOTIMPORTABLE")]
        public Double TotalWeight { get; set; }

        [Description("NOTIMPORTABLE")]
        public System.Int32? UserID;

        [Description("NOTIMPORTABLE")]
        public System.Int32? GroupID;

        /// <summary>
        /// Joins the trimmed code and description with " - " and leaves out the separator when
        /// either is empty. Code " A1 " with Description "Box" gives "A1 - Box", an empty code
        /// gives "Box", and both empty give an empty string.
        /// </summary>
        [Description("Code and Description")]
        public string CodeDescription
        {
            get
            {
                string value = "";
                if (!string.IsNullOrEmpty(Code)) { value += Code.Trim(); }
                if (!string.IsNullOrEmpty(Description))
                {
                    if (value.Length > 0) { value += " - "; }
                    value += Description.Trim();
                }
                return value;
            }
        }

        /// <summary>
        /// True as soon as the certificate of origin, then the export declaration, then the
        /// T-DOC/MRN document has a non-empty Number. Null documents are skipped, and the EMRN
        /// string is not considered.
        /// </summary>
        public bool SelfClearance
        {
            get
            {
                if (CertificateOfOrigin != null && !string.IsNullOrEmpty(CertificateOfOrigin.Number)) { return true; }
                else if (ExportDeclaration != null && !string.IsNullOrEmpty(ExportDeclaration.Number)) { return true; }
                else if (TMRN != null && !string.IsNullOrEmpty(TMRN.Number)) { return true; }
                else { return false; }
            }
        }

        /// <summary>
        /// Every string starts empty and every nested object is created, so CodeDescription,
        /// SelfClearance and Validate run on a new article without null checks. Quantity and both
        /// weights start at zero.
        /// </summary>
        public PELVAVIOArticle()
        {
            Code = "";
            Description = "";
            Quantity = 0;
            ItemWeight = 0.0;
            ItemValue = new PELVAVIOMoney();
            HarmonizedCode = "";
            OriginCountryCode = "";
            ExportLicense = new PriraVik.BusinessObjects.ExportLicense();
            UNNumber = "";
            PackingGroup = "";
            InvoiceDescription1 = "";
            InvoiceDescription2 = "";
            InvoiceDescription3 = "";
            CertificateOfOrigin = new CertificateOfOriginDocument();
            ExportDeclaration = new ExportDeclarationDocument();
            TMRN = new MRNDocument();
            EMRN = "";
            TotalWeight = 0.0;
            CustomsValue = new PELVAVIOMoney();
        }

        public override string ToString()
        {
            return Code;
        }

        /// <summary>
        /// Passes each field to the shared string check with a minimum length, a maximum length and
        /// a label, and that check appends to message. The bounds are Code 1 to 10, Description 1
        /// to 30, and Origin Country Code exactly 2.
        /// </summary>
        public string Validate()
        {
            string message = "";

            PriraVik.BusinessObjects.Strings.ValidateString(Code, 1, 10, ref message, "ID");
            PriraVik.BusinessObjects.Strings.ValidateString(Description, 1, 30, ref message, "Description");
            PriraVik.BusinessObjects.Strings.ValidateString(OriginCountryCode, 2, 2, ref message, "Origin Country Code");

            return message;
        }

        /// <summary>
        /// The copy comes from ReflectionCopy.DeepCopy and is cast back to the article type; Clone
        /// returns the same copy typed as Object.
        /// </summary>
        public PELVAVIOArticle CloneObject()
        {
            return ((PELVAVIOArticle)(ReflectionCopy.DeepCopy(this)));
        }

        public Object Clone()
        {
            return this.CloneObject();
        }

        /// <summary>
        /// Builds the integration form by assigning each value across, including Enabled and
        /// OptionType from the base class, and stamps packageNo as its PackageNumber. With no
        /// argument the package number is 0.
        /// </summary>
        public PELVAVIOIntegrationArticle IntegrationArticle(int packageNo = 0)
        {
            PELVAVIOIntegrationArticle art = new PELVAVIOIntegrationArticle();
            art.CertificateOfOrigin = this.CertificateOfOrigin;
            art.Code = Code;
            art.CustomsValue = CustomsValue;
            art.DatabaseID = DatabaseID;
            art.Description = Description;
            art.EMRN = EMRN;
            art.Enabled = Enabled;
            art.ExportDeclaration = this.ExportDeclaration;
            art.ExportLicense = ExportLicense;
            art.GroupID = GroupID;
            art.HarmonizedCode = HarmonizedCode;
            art.InvoiceDescription1 = InvoiceDescription1;
            art.InvoiceDescription2 = InvoiceDescription2;
            art.InvoiceDescription3 = InvoiceDescription3;
            art.ItemValue = ItemValue;
            art.ItemWeight = ItemWeight;
            art.OptionType = OptionType;
            art.OriginCountryCode = OriginCountryCode;
            art.PackageNumber = packageNo;
            art.PackingGroup = PackingGroup;
            art.Quantity = Quantity;
            art.TMRN = TMRN;
            art.UNNumber = UNNumber;
            art.UserID = UserID;
            return art;
        }
    }
}
