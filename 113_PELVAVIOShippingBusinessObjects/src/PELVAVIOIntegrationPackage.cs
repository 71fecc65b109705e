/*
 * Holds one imported package row and turns it into a Package. GetPackage replaces non-positive
 * dimensions and weight with 0, a non-positive quantity with 1, a non-positive sequence number
 * with -1 and a null or empty type with "Box", and trims the type and reference. The constructor
 * starts with those same defaults, so an untouched row converts to a one-box, zero-weight package.
 */
using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class PELVAVIOIntegrationPackage
    {
        #region Fields
        [Description("Sequence Number (Package Index)")]
        public int SequenceNumber { get; set; }
        [Description("Packaging Type")]
        public string PackageType { get; set; }
        [Description("Weight")]
        public decimal Weight { get; set; }
        [Description("Length")]
        public int Length { get; set; }
        [Description("Width")]
        public int Width { get; set; }
        [Description("Height")]
        public int Height { get; set; }
        [Description("Package Reference")]
        public string Reference { get; set; }
        [Description("Quantity")]
        public int Quantity { get; set; }
        #endregion
        #region Validation Properties
        /// <summary>
        /// A row counts as valid with a positive weight or a non-empty reference; dimensions, type
        /// or quantity alone are not enough.
        /// </summary>
        public bool isValid
        {
            get
            {
                if (this.Weight > 0 || !string.IsNullOrEmpty(Reference))
                    return true;
                else
                    return false;
            }
        }
        #endregion
        #region Methods
        public Package GetPackage()
        {
            // Example: Width -5, Quantity 0 and PackageType " Crate " give Width 0, Quantity 1 and
            // "Crate"; a type of only spaces trims to an empty string, not "Box".
            Package package = new Package();
            package.Dimensions = new Dimension();
            package.Dimensions.Width = this.Width > 0 ? this.Width : 0;
            package.Dimensions.Height = this.Height > 0 ? this.Height : 0;
            package.Dimensions.Length = this.Length > 0 ? this.Length : 0;
            package.IntegrationPackageSequenceNumber = this.SequenceNumber > 0 ? this.SequenceNumber : -1;
            package.PackagingDescription = string.IsNullOrEmpty(this.PackageType) ? "Box" : this.PackageType.Trim();
            package.Quantity = this.Quantity > 0 ? this.Quantity : 1;
            package.Reference = string.IsNullOrEmpty(this.Reference) ? "" : this.Reference.Trim();
            package.Weight = this.Weight > 0 ? this.Weight : 0;
            return package;
        }
        #endregion
        #region Constructors
        public PELVAVIOIntegrationPackage()
        {
            this.SequenceNumber = -1;
            this.PackageType = "Box";
            this.Weight = 0;
            this.Length = 0;
            this.Width = 0;
            this.Height = 0;
            this.Reference = "";
            this.Quantity = 1;
        }
        #endregion
    }
}
