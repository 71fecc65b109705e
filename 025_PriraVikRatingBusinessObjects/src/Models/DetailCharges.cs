using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// One charge kind (net, list, multiweight or one rate) of a rate line as display text, for
    /// the single rate popup's breakdown.
    /// </summary>
    public class DetailCharges : BaseModel
    {
        public DetailCharges()
        {
        }

        public DetailCharges(Charge charge)
        {
            if (charge == null)
            {
                return;
            }
            BaseCharge = charge.BaseCharge.ToString("0.00");
            NetFreightCharge = charge.NetFreightCharge.ToString("0.00");
            TotalSurcharge = charge.TotalSurcharge.ToString("0.00");
            TotalDiscount = charge.TotalDiscountAmount.ToString("0.00");
            NetCharge = charge.NetCharge.ToString("0.00");
            CurrencyType = charge.CurrencyType.ToString();
        }

        public string BaseCharge { get; set; }
        public string NetFreightCharge { get; set; }
        public string TotalSurcharge { get; set; }
        public string TotalDiscount { get; set; }
        public string NetCharge { get; set; }
        public string CurrencyType { get; set; }
    }
}
