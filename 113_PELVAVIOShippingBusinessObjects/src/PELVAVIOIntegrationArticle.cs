/*
 * Extends PELVAVIOArticle for integration imports with a package sequence number, a step that
 * replaces nulls and negative values with defaults, and a comparison by content. GetCleanArticle
 * converts this object to a plain PELVAVIOArticle through
 * ReflectionCopy.ForceObjectToTypeUsingSerialization, then fills an unset total weight from
 * quantity times item weight and an unset customs value from quantity times item value, each
 * rounded to three places. Equals walks descriptive fields, then amounts and document numbers, and
 * returns false at the first difference.
 */
using PriraVik.BusinessObjects.Shipping;
using System;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable]
    public class PELVAVIOIntegrationArticle : PELVAVIOArticle
    {
        #region Fields
        /// <summary>
        /// The Description attribute is placed on the private field, not on the PackageNumber
        /// property.
        /// </summary>
        [Description("Sequence Number (Package Index)")]
        private int _PackageNumber;
        #endregion
        #region Methods
        public PELVAVIOArticle GetCleanArticle()
        {
            // The weight and value fill-ins below act on the object returned here.
            PELVAVIOArticle article = ReflectionCopy.ForceObjectToTypeUsingSerialization<PELVAVIOArticle>(this);
            //Calculate shipping weight
            if (article.TotalWeight < 0.00000001)
            {
                // Reached when the total weight is below the tiny threshold, negatives included;
                // for example Quantity 3 and ItemWeight 1.25 give TotalWeight 3.75.
                if (article.Quantity > 0 && article.ItemWeight > 0)
                {
                    article.TotalWeight = Math.Round((article.Quantity * (double)article.ItemWeight), 3);
                }
                else
                {
                    // Also replaces any negative total weight with zero when quantity or item
                    // weight is not positive.
                    article.TotalWeight = 0;
                }
            }
            //Calculate declared value
            if (article.CustomsValue == null) article.CustomsValue = new PELVAVIOMoney();
            // The null CustomsValue was replaced just above so this read cannot throw; amounts
            // below 0.000001, negatives included, count as unset.
            if (article.CustomsValue.Amount < Convert.ToDecimal(0.000001))
            {
                if (article.ItemValue != null && (double)article.ItemValue.Amount > 0 && article.Quantity > 0)
                {
                    // Example: Quantity 4 and item amount 2.5 give 10; the product is formed in
                    // double and rounded to three places before going back to decimal.
                    article.CustomsValue.Amount = Convert.ToDecimal(Math.Round((article.Quantity * (double)(double)article.ItemValue.Amount), 3));
                }
                else
                {
                    // Reached when ItemValue is null, its amount is not positive, or the quantity
                    // is not positive.
                    article.CustomsValue.Amount = 0;
                }
            }
            return article;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Also compared by Equals, so two articles that differ only in package number are unequal.
        /// </summary>
        public int PackageNumber { get { return _PackageNumber; } set { _PackageNumber = value; OnPropertyChanged("PackageNumber"); } }
        #endregion
        #region Methods
        /// <summary>
        /// Replaces null references with new objects and null strings with empty ones, so later
        /// code can read each member without null checks. Negative weights become 0 and a negative
        /// quantity becomes 1, while a zero quantity is left as it is.
        /// </summary>
        public void NewUpLinkFailures()
        {
            if (this.CertificateOfOrigin == null) this.CertificateOfOrigin = new CertificateOfOriginDocument();
            if (string.IsNullOrEmpty(this.Code)) this.Code = "";
            if (this.CustomsValue == null) this.CustomsValue = new PELVAVIOMoney();
            if (string.IsNullOrEmpty(this.Description)) this.Description = "";
            if (string.IsNullOrEmpty(this.EMRN)) this.EMRN = "";
            if (this.ExportDeclaration == null) this.ExportDeclaration = new ExportDeclarationDocument();
            if (this.ExportLicense == null) this.ExportLicense = new PriraVik.BusinessObjects.ExportLicense();
            if (string.IsNullOrEmpty(this.HarmonizedCode)) this.HarmonizedCode = "";
            if (string.IsNullOrEmpty(this.InvoiceDescription1)) this.InvoiceDescription1 = "";
            if (string.IsNullOrEmpty(this.InvoiceDescription2)) this.InvoiceDescription2 = "";
            if (string.IsNullOrEmpty(this.InvoiceDescription3)) this.InvoiceDescription3 = "";
            if (this.ItemValue == null) this.ItemValue = new PELVAVIOMoney();
            if (this.ItemWeight < 0) this.ItemWeight = 0;
            if (string.IsNullOrEmpty(this.OriginCountryCode)) this.OriginCountryCode = "";
            if (string.IsNullOrEmpty(this.PackingGroup)) this.PackingGroup = "";
            if (this.Quantity < 0) this.Quantity = 1;
            if (this.TMRN == null) this.TMRN = new MRNDocument();
            if (this.TotalWeight < 0) this.TotalWeight = 0;
            if (string.IsNullOrEmpty(this.UNNumber)) this.UNNumber = "";
        }

        /// <summary>
        /// Code, TotalWeight and ExportDeclaration are not compared, so articles that differ only
        /// there count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Any other object, null included, falls back to base.Equals.
            if (obj != null && obj is PELVAVIOIntegrationArticle)
            {
                PELVAVIOIntegrationArticle compare = (PELVAVIOIntegrationArticle)obj;
                if (compare.Description != this.Description) return false;
                else if (compare.CodeDescription != this.CodeDescription) return false;
                else if (compare.InvoiceDescription1 != this.InvoiceDescription1) return false;
                else if (compare.InvoiceDescription2 != this.InvoiceDescription2) return false;
                else if (compare.InvoiceDescription3 != this.InvoiceDescription3) return false;
                else if (compare.OriginCountryCode != this.OriginCountryCode) return false;
                else if (compare.UNNumber != this.UNNumber) return false;
                else if (compare.PackingGroup != this.PackingGroup) return false;
                else if (compare.PackageNumber != this.PackageNumber) return false;
                else
                {
                    // This check is one-sided: a null CustomsValue on compare skips it, but a null
                    // only on this side returns false; the same pattern holds for the document
                    // checks below.
                    if (compare.CustomsValue != null)
                    {
                        if (this.CustomsValue == null) return false;
                        if (compare.CustomsValue.Amount != this.CustomsValue.Amount) return false;
                    }
                    if (compare.HarmonizedCode != this.HarmonizedCode) return false;
                    else if (compare.Quantity != this.Quantity) return false;
                    else
                    {
                        // ItemValue amounts are compared only when both sides have one; a null on
                        // either side skips the check.
                        if (this.ItemValue != null && compare.ItemValue != null)
                            if (this.ItemValue.Amount != compare.ItemValue.Amount) return false;
                        if (compare.ItemWeight != this.ItemWeight) return false;
                        else if (compare.EMRN != this.EMRN) return false;
                        else
                        {
                            if (compare.CertificateOfOrigin != null)
                            {
                                if (this.CertificateOfOrigin == null) return false;
                                if (compare.CertificateOfOrigin.Number != this.CertificateOfOrigin.Number) return false;
                            }
                            if (compare.ExportLicense != null)
                            {
                                if (this.ExportLicense == null) return false;
                                if (compare.ExportLicense.LicenseNumber != this.ExportLicense.LicenseNumber) return false;
                            }
                            if (compare.TMRN != null)
                            {
                                if (this.TMRN == null) return false;
                                if (compare.TMRN.Number != this.TMRN.Number) return false;
                            }
                            return true;
                        }
                    }
                }
            }
            else
                return base.Equals(obj);
        }
        #endregion
        #region Constructors
        public PELVAVIOIntegrationArticle() : base() { }
        #endregion
    }
}
