/*
 * Input file kinds: two spreadsheet formats and Text, valued 0 to 2.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
    public enum MIBEVIOExcelVersionType
    {
        xls_9x2003,
        xls_2007,
        Text
    }
}
