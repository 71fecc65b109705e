/*
 * SmartPost indicia kinds: NONE is 0, and the four others run 1 to 4.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
    public enum MIBEVIO_SmartPostIndiciaType
    {
        NONE,
        MEDIA_MAIL,
        PARCEL_SELECT,
        PRESORTED_BOUND_PRINTED_MATTER,
        PRESORTED_STANDARD
    }
}
