/*
 * Holds one commercial-invoice line: package and article positions, unit count, country, currency,
 * commodity code, a money value and a subtotal, and three description lines.
 */
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.BusinessObjects
{


    public class CILineItem
    {

        #region Properties

        public int PackageQuantity { get; set; }
        public int PackageSequence { get; set; }
        public int ArticleSequence { get; set; }
        public int Units { get; set; }
        public string Country { get; set; }
        public string Currency { get; set; }
        public PELVAVIOMoney Value { get; set; }
        public string CommodityCode { get; set; }
        public PELVAVIOMoney SubTotal { get; set; }
        public string InvoiceDescription1 { get; set; }
        public string InvoiceDescription2 { get; set; }
        public string InvoiceDescription3 { get; set; }
        #endregion
        #region Constructors

        public CILineItem()
        {
            // PackageQuantity starts at 1 while the sequences and Units start at 0, and text
            // fields start empty; Value and SubTotal get fresh money objects so neither is null on
            // a new line.
            this.PackageQuantity = 1;
            this.PackageSequence = 0;
            this.ArticleSequence = 0;
            this.Units = 0;
            this.Country = "";
            this.Currency = "";
            this.Value = new PELVAVIOMoney();
            this.CommodityCode = "";
            this.SubTotal = new PELVAVIOMoney();
            this.InvoiceDescription1 = "";
            this.InvoiceDescription2 = "";
            this.InvoiceDescription3 = "";
        }

        #endregion 
    }


}
