/*
 * Languages a custom script can be written in: C# or VB.NET.
 */
namespace PriraVik.DataHelper.ImportTemplate
{
    public enum ScriptLanguage
    {
        CSharp,
        VBNet
    }
}
