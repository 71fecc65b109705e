/*
 * The two kinds of import file: delimited text or Excel.
 */
namespace PriraVik.Integration.Business
{
    public enum ImportFileType
    {
        Delimited,
        Excel
    }
}
