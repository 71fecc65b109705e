/*
 * Names three file formats: delimited text and two Excel kinds.
 */
namespace PriraVik.Client.Infrastructure.Integration
{
    public enum FileType
    {
        Delimited,
        ExcelOld,
        Excel2007
    }
}
