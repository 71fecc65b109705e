/*
 * Lists the three kinds of AES citation, each carrying a readable label in its Description
 * attribute.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public enum AESCitationType
    {
        [System.ComponentModel.Description("Post Departure")]
        PostDeparture,
        [System.ComponentModel.Description("Pre Departure ITN")]
        PreDepartureITN,
        [System.ComponentModel.Description("AES Downtime")]
        AESDowntime
    }
}
