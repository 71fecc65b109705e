/*
 * Each member's value equals the number in its name, so casting MOD11 to int yields 11.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum Modulus
    {
        MOD7 = 7,
        MOD11 = 11
    }
}
