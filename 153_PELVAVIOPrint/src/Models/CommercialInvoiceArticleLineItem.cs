using System;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response;

namespace PELVAVIO.Print.Models
{
    /// <summary>
    /// One row of the commercial invoice's article table. Articles of a consignment's packages with
    /// the same description, tariff code, origin and unit value are one row (Equals); AdjustTotals
    /// adds the quantity of each further article. The row template reflects the values by their
    /// XmlElement names; ModifiedRowHeight is the height the builder gives the row.
    /// </summary>
    public class CommercialInvoiceArticleLineItem
    {
        private readonly decimal _UnitWeight;

        public CommercialInvoiceArticleLineItem(Article article, string goodsDescription)
        {
            Quantity = article.Items;
            DescriptionGoods = string.IsNullOrWhiteSpace(article.InvoiceDescription)
                ? (string.IsNullOrWhiteSpace(article.Description) ? goodsDescription : article.Description)
                : article.InvoiceDescription;
            HSTariffCode = article.HTS ?? "";
            CountryLocation = article.OriginCountry ?? "";
            UnitPrice = article.InvoiceValue;
            decimal weight = 0;
            if (article.Weight != null)
            {
                decimal.TryParse(article.Weight.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out weight);
                WeightUnits = article.Weight.Units ?? "";
            }
            _UnitWeight = article.Items > 0 ? weight / article.Items : weight;
        }

        [XmlIgnore]
        public int Quantity { get; private set; }

        [XmlIgnore]
        public decimal UnitPrice { get; private set; }

        [XmlIgnore]
        public string WeightUnits { get; private set; } = "";

        [XmlElement("QuantityUnits")]
        public string QuantityUnits { get { return Quantity.ToString(CultureInfo.InvariantCulture); } }

        [XmlElement("TotalWeight")]
        public string TotalWeight { get { return (_UnitWeight * Quantity).ToString("0.###", CultureInfo.InvariantCulture) + (WeightUnits == "" ? "" : " " + WeightUnits); } }

        [XmlElement("DescriptionGoods")]
        public string DescriptionGoods { get; private set; }

        [XmlElement("HSTariffCode")]
        public string HSTariffCode { get; private set; }

        [XmlElement("CountryLocation")]
        public string CountryLocation { get; private set; }

        [XmlElement("UnitValue")]
        public string UnitValue { get { return UnitPrice.ToString("0.00", CultureInfo.InvariantCulture); } }

        [XmlElement("TotalValue")]
        public string TotalValue { get { return (UnitPrice * Quantity).ToString("0.00", CultureInfo.InvariantCulture); } }

        /// <summary>
        /// Lines the description takes in the row (1 to 3).
        /// </summary>
        public int NumberofInvoiceDescriptionLines
        {
            get
            {
                int lines = (DescriptionGoods ?? "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Count(l => l.Trim().Length > 0);
                return Math.Max(1, Math.Min(3, lines));
            }
        }

        public int ModifiedRowHeight { get; set; }

        public void AdjustTotals(int items)
        {
            Quantity += items;
        }

        public override bool Equals(object obj)
        {
            CommercialInvoiceArticleLineItem other = obj as CommercialInvoiceArticleLineItem;
            return other != null
                && other.DescriptionGoods == DescriptionGoods
                && other.HSTariffCode == HSTariffCode
                && other.CountryLocation == CountryLocation
                && other.UnitPrice == UnitPrice;
        }

        public override int GetHashCode()
        {
            return (DescriptionGoods ?? "").GetHashCode() ^ HSTariffCode.GetHashCode() ^ CountryLocation.GetHashCode() ^ UnitPrice.GetHashCode();
        }
    }
}
