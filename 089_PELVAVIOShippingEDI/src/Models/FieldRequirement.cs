/*
 * Six one-letter members with values 0 to 5; F, being 0, is the default of an unset
 * FieldRequirement.
 */
namespace PELVAVIO.Shipping.EDI.Models
{
    public enum FieldRequirement
    {
        F,
        M,
        C,
        O,
        S,
        H
    }
}
