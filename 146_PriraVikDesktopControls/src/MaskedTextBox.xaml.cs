/*
 * Declares the MaskType enumeration with members Any, Integer and Decimal.
 */
namespace PriraVik.Desktop.Controls
{
    public enum MaskType
    {
        Any,
        Integer,
        Decimal
    }
}
