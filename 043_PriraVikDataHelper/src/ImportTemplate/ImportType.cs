/*
 * Kinds of import source; UNKNOWN sits between Database and Excel, with value 3.
 */
namespace PriraVik.DataHelper.ImportTemplate
{
    public enum ImportType
    {
        DelimitedFile,
        FixedLengthFile,
        Database,
        UNKNOWN,
        Excel
    }
}
