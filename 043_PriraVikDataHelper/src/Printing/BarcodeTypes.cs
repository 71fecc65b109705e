/*
 * Barcode symbologies that printing can select, including checksum variants; no values are given
 * explicitly, so CodaBar is 0 and MSI is 16.
 */
namespace PriraVik.DataHelper.Printing
{
    public enum BarcodeTypes
    {
        CodaBar,
        Code11,
        Code39_Standard,
        Code39_Extended,
        Code128A,
        Code128B,
        Code128C,
        Interleaved2Of5,
        Standard2of5_Standard,
        Standard2of5_CheckSum,
        SSCC18_CheckSumProvided,
        SSCC18_CheckSumNotProvided,
        MSI_Mod10,
        MSI_TwoMod10,
        MSI_Mod11,
        MSI_Mod11Mod10,
        MSI
    }
}
