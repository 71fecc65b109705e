/*
 * Pairs a shipping integration package with its index, starting at index 0 with a new package so
 * that neither property begins null.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    public class EditPackage
    {
        [Description("Package Index")]
        public int packageIndex { get; set; }
        [Description("Package")]
        public PriraVik.Shipping.Integration.Package package { get; set; }

        public EditPackage()
        {
            packageIndex = 0;
            package = new PriraVik.Shipping.Integration.Package();
        }
    }
}
