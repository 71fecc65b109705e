
/*
 * Third-party account filter with explicit values from zero; each member carries the same display
 * text in both its Description and DropDownDisplay attributes.
 */
namespace PriraVik.Data.SQLProvider
{
    public enum ThirdPartyAccountType
    {
        [System.ComponentModel.Description("All Types")]
        [DropDownDisplay("All Types")]
        AllTypes = 0,
        [System.ComponentModel.Description("LTL Only")]
        [DropDownDisplay("LTL Only")]
        LTL = 1,
        [System.ComponentModel.Description("Tracking Only")]
        [DropDownDisplay("Tracking Only")]
        Tracking = 2
    }
}
