/*
 * Holds one packing SKU; the parameterless constructor starts it as an empty string, and the other
 * stores the given value, null included.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class CasPackingSku
    {
        [Description("Packing SKU")]
        public string packingSku { get; set; }

        public CasPackingSku()
        {
            packingSku = "";
        }
        public CasPackingSku(string sku)
        {
            packingSku = sku;
        }
    }
}
