
/*
 * Lists three EEI filing choices, each with a Description attribute holding the sentence shown for
 * that choice.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public enum AESFilingTypes
    {
        [System.ComponentModel.Description("No EEI Required")]
        NOEEIRequired,
        [System.ComponentModel.Description("I have already filed an EEI")]
        AlreadyFiledEEI,
        [System.ComponentModel.Description("I will file an EEI Post-Departure")]
        PostDepartureEEI
    }
}
