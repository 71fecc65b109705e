/*
 * Production has the value 0, so it is the default for a Levels field.
 */
namespace PriraVik.Desktop.RateValidation
{
    public enum Levels
    {
        Production = 0,
        Test = 1
    }
}
