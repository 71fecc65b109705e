/*
 * Barcode symbologies the printing options can name, including checksum and modulus variants;
 * CodaBar is 0, the default.
 */
using PriraVik.Imaging.Barcode;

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
        MSI,
    }
}
