/*
 * SmartPost endorsement choices: NONE is 0 and five named endorsements are valued 1 to 5.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
    public enum MIBEVIO_SmartPostEndorsements
    {
        NONE,
        ADDRESS_CORRECTION,
        CARRIER_LEAVE_IF_NO_RESPONSE,
        CHANGE_SERVICE,
        FORWARDING_SERVICE,
        RETURN_SERVICE
    }
}
