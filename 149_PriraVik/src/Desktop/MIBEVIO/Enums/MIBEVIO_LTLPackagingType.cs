/*
 * LTL packaging kinds valued from NONE (0) through OTHER (6).
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
    public enum MIBEVIO_LTLPackagingType
    {
        NONE,
        SKID,
        CRATE,
        DRUM,
        BUNDLE,
        CARTONS,
        OTHER
    }
}
