/*
 * Carries a net charge and a freight guarantee surcharge for export, both zero until set.
 */
using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel;

namespace PriraVik.Desktop.Rating.Batches
{
    public class ExportCharge
    {
        public ExportCharge()
        {
            // Zero is already the default for decimal properties, so these assignments only make
            // the starting values explicit.
            NetCharge = 0;
            Surcharge_FREIGHT_GUARANTEE = 0;
        }

        [Description("Custom Net Charge")]
        public decimal NetCharge { get; set; }
        [Description("Freight Guarantee Surcharge")]
        public decimal Surcharge_FREIGHT_GUARANTEE { get; set; }
    }
}
