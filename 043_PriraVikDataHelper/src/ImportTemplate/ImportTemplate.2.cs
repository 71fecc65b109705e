/*
 * Kinds of import source and the languages scripts use; UNKNOWN is 3, before Excel.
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

   

    public enum ScriptLanguage
    {
        CSharp,
        VBNet
    }
}
