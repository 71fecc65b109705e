/*
 * Two padding directions; Right is value 0, the default of an unset Padding.
 */
namespace PELVAVIO.Shipping.EDI.Models
{
    public enum Padding
    {
        Right,

        Left
    }
}
