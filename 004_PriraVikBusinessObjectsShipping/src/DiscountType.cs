/*
 * Kinds of discount, with values 0 (Base) through 7 (Incentive) in declaration order.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public enum DiscountType
    {
        Base,
        Earned,
        Special,
        Automation,
        Other,
        Bonus,
        Coupon,
        Incentive
    }
}
