/*
 * Label offset in whole inches, where each value equals its inch count, 0 to 3.
 */
namespace PriraVik.BusinessObjects.Enums
{
    public enum PrinterOffset
    {
        None = 0,
        OneInch = 1,
        TwoInch = 2,
        ThreeInch = 3
    }
}
